// What the Unity editor does when a scene is saved: objects, components, tags and field values, made in code.
using System;
using System.Reflection;
using UnityEngine;

public static class Kit
{
    /// <summary>
    /// The object is parented with worldPositionStays false, so it sits at the parent's origin with
    /// default rotation and scale. A null tag leaves the tag as it is, and SetActive runs last,
    /// after parenting and tagging.
    /// </summary>
    public static GameObject Go(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
    {
        // A component of type T already on the object is reused, so a second call never adds a
        // duplicate; init runs on whichever component is returned.
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        if (init != null) init(c);
        return c;
    }

    public static T Child<T>(GameObject parent, string name, Action<T> init = null, bool active = true) where T : Component
    {
        return Add(Go(name, parent, null, active), init);
    }

    public static UILabel Label(GameObject parent, string name, string text = "") { return Child<UILabel>(parent, name, l => l.text = text); }
    public static UISprite Sprite(GameObject parent, string name, string sprite = "", bool active = true) { return Child<UISprite>(parent, name, s => s.spriteName = sprite, active); }

    /* a button wired to a handler: a public method by EventDelegate, any other by message */
    public static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method, bool active = true)
    {
        UIButton button = Child<UIButton>(parent, name, null, active);
        Wire(button, target, method);
        return button;
    }

    public static void Wire(UIButton button, MonoBehaviour target, string method)
    {
        // The search covers public and non-public instance methods by name, so the handler's
        // visibility picks how it is wired. A name with no match throws ArgumentException while
        // the scene is being built, not at the first click.
        MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null) throw new ArgumentException(target.GetType().Name + " has no " + method);
        if (m.IsPublic) button.onClick.Add(new EventDelegate(target, method));
        else Add<UIButtonMessage>(button.gameObject, b => { b.target = target.gameObject; b.functionName = method; });
    }

    /// <summary>
    /// Both assets carry only a name.
    /// </summary>
    public static AudioClip Clip(string name) { return new AudioClip(name); }
    public static Texture2D Texture(string name) { return new Texture2D { name = name }; }
}
