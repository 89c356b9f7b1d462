/// <summary>
/// Lists two game modes, a free mode and a career mode.
/// </summary>
public enum GameMode
{
    FreeMode,
    CareerMode
}
