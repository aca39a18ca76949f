/// <summary>
/// The Gameplay scene.
/// </summary>
public static class GameplayScene
{
    public static void Build()
    {
    }
}
