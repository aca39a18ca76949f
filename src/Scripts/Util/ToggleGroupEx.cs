using UnityEngine.UI;

public static class ToggleGroupEx
{
    public static Toggle GetToggleActive(this ToggleGroup group)
    {
        foreach (Toggle toggle in group.ActiveToggles())
        {
            return toggle;
        }
        return null;
    }
}
