using UnityEngine;

/// <summary>
/// Holds the bonus power that collected coins charge.
/// </summary>
public class BonusManager : SingletonBehaviour<BonusManager> {

	public float bonusPowerCharge = 0;
}
