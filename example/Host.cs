using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Lean;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part of Unity: the scenes of the build, and the player's input as text commands.
/// </summary>
public static class Host
{
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

    public static void RegisterScenes()
    {
        SceneManager.RegisterScene(Scenes.Start, StartScenes.BuildStart);
        SceneManager.RegisterScene(Scenes.Comic, StartScenes.BuildComic);
        SceneManager.RegisterScene(Scenes.MainMenu, MainMenuScene.Build);
        SceneManager.RegisterScene(Scenes.Gameplay, GameplayScene.Build);
        SceneManager.RegisterScene(Scenes.CsvTest, CsvTestScene.Build);
    }

    /// <summary>
    /// Runs one command; false to quit.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        try
        {
            switch (words[0])
            {
                case "quit":
                    return false;
                case "wait":
                    EngineLoop.Run(Num(words[1]));
                    return true;
                case "show":
                    Console.Write(Show());
                    return true;
                case "back":
                    if (ScreenMgrMenu.HasInstance)
                    {
                        ScreenMgrMenu.Instance.BackClicked();
                    }
                    break;
                case "click":
                    Click(Find(words[1]));
                    break;
                case "slide":
                    Find(words[1]).GetComponent<Slider>().value = Num(words[2]);
                    break;
                case "type":
                    InputField field = Find(words[1]).GetComponent<InputField>();
                    field.text = string.Join(" ", words.Skip(2));
                    field.onEndEdit.Invoke(field.text);
                    break;
                case "touch":
                    Touch(words[1], int.Parse(words[2]), new Vector3(Num(words[3]), Num(words[4])));
                    break;
                case "get":
                    Console.WriteLine("{0} = {1}", words.Last(), Format(words.Length == 2 ? Static(words[1]) : Get(Find(words[1]), words[2])));
                    return true;
                case "call":
                    object result = Call(Find(words[1]), words[2], words.Skip(3).ToArray());
                    if (result != null)
                    {
                        Console.WriteLine(Format(result));
                    }
                    break;
                default:
                    Console.WriteLine("Unknown command: " + words[0]);
                    return true;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Cannot do '{0}': {1}", line.Trim(), (e.InnerException ?? e).Message);
            return true;
        }
        EngineLoop.Step();
        return true;
    }

    /// <summary>
    /// Finds an object by its hierarchy path, active or not, e.g. "Canvas/ScrTitle/Tap".
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        Transform found = Object.FindObjectsOfType<Transform>(true).FirstOrDefault(t => t.parent == null && t.name == names[0]);
        for (int i = 1; found != null && i < names.Length; ++i)
        {
            found = found.Cast<Transform>().FirstOrDefault(t => t.name == names[i]);
        }
        if (found == null)
        {
            throw new ArgumentException("no object " + path);
        }
        return found.gameObject;
    }

    /// <summary>
    /// A tap on the object: the pointer handlers there get a click, and the mouse button goes down for a frame.
    /// </summary>
    public static void Click(GameObject go)
    {
        if (!go.activeInHierarchy)
        {
            throw new ArgumentException(go.name + " is not shown");
        }
        Input.SetMouseButton(0, true);
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(new PointerEventData());
        }
        EngineLoop.Step();
        Input.SetMouseButton(0, false);
    }

    private static void Touch(string phase, int finger, Vector3 world)
    {
        Vector2 screen = Camera.main.WorldToScreenPoint(world);
        if (phase == "down")
        {
            LeanTouch.Down(finger, screen);
        }
        else if (phase == "drag")
        {
            LeanTouch.Drag(finger, screen);
        }
        else
        {
            LeanTouch.Up(finger, screen);
        }
    }

    /// <summary>
    /// What the screen would show: the scene, the screens open (top last) and the text of each active label.
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder("Scene: " + SceneManager.GetActiveScene().name + "\n");
        foreach (MonoBehaviour mgr in new MonoBehaviour[] { ScreenMgrMenu.HasInstance ? ScreenMgrMenu.Instance : null, ScreenMgrGame.HasInstance ? ScreenMgrGame.Instance : null })
        {
            if (mgr != null)
            {
                IEnumerable stack = (IEnumerable)Get(mgr.gameObject, "screensOpened");
                text.AppendLine("Screens: " + string.Join(" < ", stack.Cast<Object>().Reverse().Select(s => s.name)));
            }
        }
        foreach (Graphic label in Object.FindObjectsOfType<Graphic>())
        {
            string value = label is Text ? ((Text)label).text : label is TMP_Text ? ((TMP_Text)label).text : Tint(label.color);
            if (!string.IsNullOrEmpty(value))
            {
                text.AppendLine(Path(label.transform) + ": " + value.Replace("\n", " / "));
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// The colour of a tinted image (e.g. a star on or off), null for a white one.
    /// </summary>
    private static string Tint(Color c)
    {
        PropertyInfo named = typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(p => (Color)p.GetValue(null) == c);
        return c.r + c.g + c.b >= 3f ? null : named != null ? named.Name : c.ToString();
    }

    private static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// A field or property of a component on the object, as the inspector shows it; "Type.Member" picks the component.
    /// </summary>
    public static object Get(GameObject go, string member)
    {
        foreach (Component c in Components(go, ref member))
        {
            for (Type type = c.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(member, Members);
                if (field != null)
                {
                    return field.GetValue(c);
                }
                PropertyInfo property = type.GetProperty(member, Members);
                if (property != null)
                {
                    return property.GetValue(c);
                }
            }
        }
        throw new MissingMemberException(member + " on " + go.name);
    }

    /// <summary>
    /// A static field or property, "Type.Member", of the game or the stand-ins (e.g. MasterAudio.MasterVolumeLevel).
    /// </summary>
    public static object Static(string name)
    {
        int dot = name.LastIndexOf('.');
        Type type = typeof(Object).Assembly.GetTypes().Concat(typeof(Scenes).Assembly.GetTypes()).FirstOrDefault(t => t.Name == name.Substring(0, dot));
        MemberInfo member = (type ?? throw new MissingMemberException(name)).GetMember(name.Substring(dot + 1), Members)[0];
        return member is FieldInfo field ? field.GetValue(null) : ((PropertyInfo)member).GetValue(null);
    }

    /// <summary>
    /// Calls a method of a component on the object with the arguments given as text.
    /// </summary>
    public static object Call(GameObject go, string method, params string[] args)
    {
        foreach (Component c in Components(go, ref method))
        {
            for (Type type = c.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethods(Members).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (info != null)
                {
                    object[] values = info.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
                    return info.Invoke(c, values);
                }
            }
        }
        throw new MissingMemberException(method + " on " + go.name);
    }

    private static Component[] Components(GameObject go, ref string member)
    {
        int dot = member.IndexOf('.');
        if (dot < 0)
        {
            return go.GetComponents<Component>();
        }
        string typeName = member.Substring(0, dot);
        member = member.Substring(dot + 1);
        return go.GetComponents<Component>().Where(c => c.GetType().Name == typeName).ToArray();
    }

    private static object Convert(string text, Type type)
    {
        return type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private static float Num(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static string Format(object value)
    {
        if (value is IEnumerable list && !(value is string))
        {
            return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        }
        if (value != null && value.GetType().Name.StartsWith("Observable"))
        {
            return Format(value.GetType().GetProperty("Value").GetValue(value));
        }
        return value == null ? "null" : System.Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
