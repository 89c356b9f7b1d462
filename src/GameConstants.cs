/// <summary>
/// Flags shared by the scripts of one level.
/// </summary>
public class GameConstants {
	public static bool JailAlarm;
	public static bool machineGunFire;
	public static bool Doorkey;
	public static bool isGameOver;
	public static bool isGamePaused;
}
