using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What a scene file holds: objects with their components and serialized fields, and the buttons' wiring.
/// </summary>
public static class Build
{
    /// <summary>
    /// A new object under the parent with the components given.
    /// </summary>
    public static GameObject Go(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    /// <summary>
    /// A new object under the parent holding one component, with its serialized fields set from name/value pairs.
    /// </summary>
    public static T Add<T>(string name, Transform parent, params object[] fields) where T : Component
    {
        return Set(Go(name, parent).AddComponent<T>(), fields);
    }

    /// <summary>
    /// Sets serialized fields, public or not, from name/value pairs.
    /// </summary>
    public static T Set<T>(T target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            for (Type type = target.GetType(); field == null && type != null; type = type.BaseType)
            {
                field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            }
            if (field == null)
            {
                throw new MissingFieldException(target.GetType().Name, (string)fields[i]);
            }
            field.SetValue(target, fields[i + 1]);
        }
        return target;
    }

    public static TextMeshProUGUI Label(string name, Transform parent, string text = "")
    {
        TextMeshProUGUI label = Go(name, parent, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick = null)
    {
        Button button = Go(name, parent, typeof(RectTransform)).AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }
}
