/// <summary>
/// Counts of the level's objective events, raised by the scripts that see them happen.
/// </summary>
public class NewObjeciveScript {
	public static int totalMainGateSoldigersCount;
	public static int totalSoldierCount;
	public static int totalJailerCount;
	public static int totalObjectivePointCount;
	public static int totalJailKeyCount;
	public static int totalMachineGunCount;
	public static int totalInnerJailPrisonersCount;
	public static int totalJailButtonCount;
}
