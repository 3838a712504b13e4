/*
 * Spawns waves of traffic cars ahead of the player. Each time the player advances far enough, one
 * to three lanes are queued, and a weighted-random car prefab is placed in each one 70 units
 * ahead. Each car gets a MobBehaviour whose speed is the game speed times that lane's ratio,
 * signed by lane side, plus an explosion child. DelayGeneration makes a number of lane slots stay
 * empty instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MobManager : SingletonBehaviour<MobManager> {
	
	public GameObject explosion;
	public GameObject coinPrefab;
	
	/// <summary>
	/// There is one speed multiplier per lane, indexed by track 0 to 3.
	/// </summary>
	public float[] ratios = new float[4];
	
	public Dictionary<GameObject, int> mobTrackInfo = new Dictionary<GameObject, int>();
	
	public float generationSpaceStep = 2.5f;
	public float interval = 1.5f;
	
	private int lastStep = 0;
	
	[System.Serializable]
	public class Mob{
		public GameObject mobPrefab;
		public float length;
		
		[Range(0f, 1f)]
		public float probabilityWeight;
	}
	
	public Mob[] mobs;
	private float totalWeight;
	
	public System.Action killMobs;
	
	private Queue <int> chosenLanes = new Queue<int>();
	
	private float lastGenerationSpacestamp = 0;
	
	private float acceleration {
		get { return GameManager.instance.acceleration; }
	}
	
	private float speed{
		get { return  GameManager.instance.speed; }
	}
	
	private System.Random random {
		get { return GnatMisc.random; }
	}

	void Awake () {
		MobBehaviour.activeMobs = new List<GameObject>();
	}
	
	void Start () {
		
		// The first wave comes only after the player has moved about 12.5 units.
		lastGenerationSpacestamp = GameManager.instance.playerTransform.position.z + 50f;
		
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		
		foreach(Mob m in mobs){
			totalWeight += m.probabilityWeight;
		}
	}
	
	/// <summary>
	/// Maps lanes 0 to 3 to x positions left to right. Any other value falls back to lane 0.
	/// </summary>
	public float TrackToX (int track) {
	
		switch (track) {
	
		case 0:
			return -2.75f;
		case 1:
			return -0.95f;
		case 2:
			return 0.95f;
		case 3:
			return 2.75f;
		default:
			return -2.75f;
		}
	}
	
	/// <summary>
	/// Weighted pick by walking the cumulative weights. With weights 0.5, 0.3 and 0.2 and a chance
	/// of 0.65, the first check fails, chance drops to 0.15, and the second mob is chosen. An empty
	/// mobs array returns null.
	/// </summary>
	private Mob GetRandomMob(){
		Mob chooseMob = null;
		float chance = Random.Range(0f, totalWeight);
		foreach(Mob mob in mobs)
		{
			if( chance < mob.probabilityWeight)
			{
				chooseMob = mob;
				break;
			}
			chance -= mob.probabilityWeight;
		}
		
		return chooseMob;
	}
	
	public void ClearMobs(){
		if(killMobs != null)
			killMobs();
	}
	
	private int wavesWithoutCars = 0;
	
	/// <summary>
	/// Counts skipped lane slots rather than whole waves, since each queued lane uses up one.
	/// </summary>
	public void DelayGeneration(int n = 4){
		wavesWithoutCars = n;
	}
	
	void FixedUpdate () {
		
		if(GameManager.instance.pause){
			return;
		}
		
		// Waves are spaced by generationSpaceStep of player travel, measured at 40 units ahead.
		if(lastGenerationSpacestamp + generationSpaceStep < GameManager.instance.playerTransform.position.z + 40){
			
			lastGenerationSpacestamp = GameManager.instance.playerTransform.position.z + 40;
			
			chosenLanes.Enqueue(GnatMisc.random.Next(4));
			
			// The loop bound is re-drawn on every iteration, so the number of extra lanes varies,
			// up to at most two. The queued lanes are passed to GnatMisc.NextExcluding.
			for (int i = 0; i < GnatMisc.random.Next(2) + (GnatMisc.random.Next(10) < 3 ? 1 : 0); i++) {
				chosenLanes.Enqueue(GnatMisc.NextExcluding(GnatMisc.random, 4, chosenLanes));
			}
			
			while(chosenLanes.Count != 0){
				// Lanes 0 and 1 get sign -1 and lanes 2 and 3 get +1. The rotation becomes 180
				// degrees or 0 degrees, and the speed sign sets the direction of travel.
				int sign = chosenLanes.Peek() < 2 ? -1 : 1;
				int track = chosenLanes.Peek();
				
				Vector3 mobPos = new Vector3(TrackToX(chosenLanes.Dequeue()) + (float) GnatMisc.random.NextDouble() * 0.8f - 0.4f,
				                             0,
				                             GameManager.instance.playerTransform.position.z + 70f);
				
				if (wavesWithoutCars == 0) {
					GameObject mob = Instantiate(GetRandomMob().mobPrefab, mobPos, Quaternion.Euler(0, 90 * (1 - sign),0)) as GameObject;
					mob.AddComponent<MobBehaviour>().speed = GameManager.instance.speed * MobManager.instance.ratios[track] * sign;
					
					GameObject exp = Instantiate(explosion, mobPos, Quaternion.identity) as GameObject;
					exp.transform.parent = mob.transform;
					// MobBehaviour.DelayedDestroy finds the explosion by this name.
					exp.name = "exp";
				}
				else {
					wavesWithoutCars--;
				}
			}
		}
	}
}
