using UnityEngine;

/// <summary>
/// Counts of the level's objective events, raised by the scripts that see them happen. The scene's
/// copy zeroes them as the level loads, so each level counts from 0.
/// </summary>
public class NewObjeciveScript : MonoBehaviour {
	public static int totalMainGateSoldigersCount;
	public static int totalSoldierCount;
	public static int totalJailerCount;
	public static int totalObjectivePointCount;
	public static int totalJailKeyCount;
	public static int totalMachineGunCount;
	public static int totalInnerJailPrisonersCount;
	public static int totalJailButtonCount;

	void Awake () {
		totalMainGateSoldigersCount = totalSoldierCount = totalJailerCount = totalObjectivePointCount = 0;
		totalJailKeyCount = totalMachineGunCount = totalInnerJailPrisonersCount = totalJailButtonCount = 0;
	}
}
