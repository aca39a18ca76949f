/// <summary>
/// The base of what an info entry (a story or a tutorial) is shown with.
/// </summary>
public class InfoContext
{
}
