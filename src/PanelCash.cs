using UnityEngine;

/// <summary>
/// Shows the stored coins ("tg") and the "li", "nu" and "ni" counts, one text each.
/// </summary>
public class PanelCash : SingletonBehaviour<PanelCash> {

	public TextMesh[] texts;

	private string[] keys = { "tg", "li", "nu", "ni" };

	void Start () {
		UpdateStats();
	}

	public void UpdateStats(){
		for(int i = 0; i < keys.Length; i++){
			texts[i].text = PlayerPrefs.GetInt(keys[i], 0).ToString();
		}
	}
}
