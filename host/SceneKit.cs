/*
 * Helpers that build a scene's objects the way the engine's inspector would: a UI or world object
 * with its component (an image with a blank sprite named after it), a button wired to its handler, a
 * prefab, and Fill, which gives every unset UI and engine field of a component a fresh child object
 * (or blank asset) named after the field.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SceneKit
{
    /// <summary>The centre of the screen, where the UI roots stand.</summary>
    public static readonly Vector3 ScreenCentre = new Vector3(540, 960);

    public static T Ui<T>(string name, Component parent = null) where T : Component
    {
        return (T)Ui(typeof(T), name, parent);
    }

    /// <summary>A UI object with its component; an image shows a blank sprite named after it, as the inspector gives it one.</summary>
    private static Component Ui(Type type, string name, Component parent)
    {
        GameObject gameObject = new GameObject(name);
        RectTransform rect = gameObject.AddComponent<RectTransform>();
        if (parent == null)
        {
            gameObject.transform.position = ScreenCentre;
        }
        else
        {
            gameObject.transform.SetParent(parent.transform);
            gameObject.transform.localPosition = Vector3.zero;
        }
        Component component = type == typeof(RectTransform) ? rect : gameObject.AddComponent(type);
        if (component is Image image)
        {
            image.sprite = Asset<Sprite>(name);
        }
        return component;
    }

    /// <summary>Puts the texts and images inside the panel or button that the real scene holds them in, so that they hide with it.</summary>
    public static void Inside(Component container, params Component[] children)
    {
        foreach (Component child in children)
        {
            child.transform.SetParent(container.transform);
        }
    }

    /// <summary>A world object: a sprite with the component on it.</summary>
    public static T World<T>(string name, Component parent = null) where T : Component
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent.transform);
        }
        SpriteRenderer renderer = gameObject.AddComponent<SpriteRenderer>();
        renderer.sprite = Asset<Sprite>(name);
        T component = typeof(T) == typeof(SpriteRenderer) ? gameObject.GetComponent<T>() : gameObject.AddComponent<T>();
        FieldInfo field = typeof(T).GetField("spriteRenderer");
        if (field != null)
        {
            field.SetValue(component, renderer);
        }
        return component;
    }

    public static Button Button(Component parent, string name, Action handler)
    {
        Button button = Ui<Button>(name, parent);
        button.onClick = handler;
        return button;
    }

    /// <summary>Wires a button to its handler.</summary>
    public static Button Wire(Button button, Action handler)
    {
        button.onClick = handler;
        return button;
    }

    public static T Prefab<T>(T component) where T : Component
    {
        Engine.MakePrefab(component.gameObject);
        return component;
    }

    public static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    public static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Asset<Sprite>(name + i);
        }
        return sprites;
    }

    public static T[] Many<T>(Component parent, string name, int count, Action<T, int> setUp = null) where T : Component
    {
        T[] items = new T[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = Ui<T>(name + (i + 1), parent);
            setUp?.Invoke(items[i], i);
        }
        return items;
    }

    private static bool Fillable(Type type)
    {
        return type.Namespace != null && type.Namespace.StartsWith("UnityEngine") && !type.IsAbstract
            || type == typeof(Particle) || type == typeof(HatAndStripe);
    }

    /// <summary>Fills every game component of the scene built so far.</summary>
    public static void FillScene()
    {
        foreach (GameObject gameObject in Engine.Objects)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                Fill(behaviour);
            }
        }
    }

    /// <summary>Gives every unset engine-typed field a fresh child named after the field (a button field without its "button"; one named button sits on the component's own object).</summary>
    public static T Fill<T>(T component) where T : Component
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            if (field.GetValue(component) != null || !Fillable(type) || field.IsInitOnly)
            {
                continue;
            }
            object value;
            if (field.Name == "button" && type == typeof(Button) && component.GetComponent<Button>() == null)
            {
                value = component.gameObject.AddComponent<Button>();
            }
            else if (type == typeof(Sprite) || type == typeof(AudioClip))
            {
                value = Activator.CreateInstance(type);
                ((UnityEngine.Object)value).name = field.Name;
            }
            else if (type == typeof(GameObject))
            {
                value = Ui<RectTransform>(field.Name, component).gameObject;
            }
            else if (typeof(Graphic).IsAssignableFrom(type) || typeof(Selectable).IsAssignableFrom(type) || type == typeof(RectTransform))
            {
                string name = type == typeof(Button) && field.Name.StartsWith("button") && field.Name.Length > 6 ? field.Name.Substring(6) : field.Name;
                value = Ui(type, name, component);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject child = new GameObject(field.Name);
                child.transform.SetParent(component.transform);
                child.transform.localPosition = Vector3.zero;
                value = Fill(child.AddComponent(type));
            }
            else
            {
                continue;
            }
            field.SetValue(component, value);
        }
        return component;
    }
}
