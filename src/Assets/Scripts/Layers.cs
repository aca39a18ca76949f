/// <summary>
/// The project's physics layers, as set in its tag manager.
/// </summary>
public static class Layers
{
    public const int Friendly = 8;
    public const int Enemy = 9;
    public const int Boss = 10;
    public const int Dead = 11;
    public const int Obstacle = 12;
    public const int Base = 13;
    public const int Shoot = 14;
}
