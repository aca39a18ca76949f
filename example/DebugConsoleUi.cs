using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Gameplay scene's DebugConsole and its ScreenConsole (closed), the message prefab under an inactive holder.
/// </summary>
public static class DebugConsoleUi
{
    public static ScreenConsole BuildConsole(Transform canvas)
    {
        DebugConsole console = Build.Add<DebugConsole>("DebugConsole", null);
        GameObject screen = Build.Go("ScrConsole", canvas, typeof(RectTransform));
        Transform list = Build.Go("List", screen.transform, typeof(RectTransform)).transform;
        Build.Button("Close", screen.transform, console.Close);
        GameObject holder = Build.Go("Prefabs", screen.transform);
        holder.SetActive(false);

        GameObject msg = Build.Go("Msg", holder.transform, typeof(RectTransform), typeof(LayoutElement), typeof(Image), typeof(Button));
        GameObject icon = Build.Go("Icon", msg.transform, typeof(RectTransform), typeof(Image));
        ConsoleMsgWidget widget = Build.Set(msg.AddComponent<ConsoleMsgWidget>(),
            "ElementRef", msg.GetComponent<LayoutElement>(),
            "BackgroundRef", msg.GetComponent<Image>(),
            "IconRef", icon.GetComponent<Image>(),
            "ButtonLabelRef", Label("Letter", icon.transform),
            "Label1Ref", Label("Text", msg.transform),
            "Label2Ref", Label("Stack", msg.transform));

        screen.SetActive(false);
        return Build.Set(screen.AddComponent<ScreenConsole>(), "ConsoleRef", console, "MsgPrefab", widget, "ListRef", list);
    }

    private static Text Label(string name, Transform parent)
    {
        return Build.Go(name, parent, typeof(RectTransform)).AddComponent<Text>();
    }
}
