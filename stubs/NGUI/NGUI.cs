// Stand-in for NGUI (Tasharen's UI kit for Unity): the widgets keep their values, nothing is drawn.
// A click (UICamera.Click) sends OnClick to the object as NGUI's UICamera does; UIButton runs its onClick
// delegates with UIButton.current set; UIButtonMessage sends its message; UIToggle toggles within its group.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100, height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISlider : UIWidget
{
    [SerializeField] private float _value;
    /* NGUI keeps a slider's value within 0 to 1 */
    public float value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
}

[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public EventDelegate() { }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute()
    {
        if (target == null) return;
        MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
        if (m == null) { Debug.LogError("No public method " + methodName + " on " + target.GetType().Name); return; }
        m.Invoke(target, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list != null) foreach (EventDelegate d in list.ToList()) d.Execute();
    }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] private bool _isEnabled = true;

    public bool isEnabled { get { return _isEnabled && enabled; } set { _isEnabled = value; } }

    protected virtual void OnClick()
    {
        if (!isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

/* sends a message to its target on click, as NGUI's UIButtonMessage does */
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    private void OnClick() { if (enabled) (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); }
}

public class UIToggle : MonoBehaviour
{
    public static List<UIToggle> list = new List<UIToggle>();
    public int group;
    public bool startsActive;
    [SerializeField] private bool _value;
    private bool _initialized;

    public bool value
    {
        get { return _initialized ? _value : startsActive; }
        set
        {
            _initialized = true;
            if (!value && group != 0) return;
            // No onChange delegates run here, unlike NGUI's UIToggle. Unchecking a grouped toggle
            // is ignored, and checking one clears the others in its group directly.
            _value = value;
            if (value && group != 0)
                foreach (UIToggle t in list.ToList()) if (t != this && t.group == group) t._value = false;
        }
    }

    private void Awake() { if (!_initialized) { _initialized = true; _value = startsActive; } }
    private void OnEnable() { list.Add(this); }
    private void OnDisable() { list.Remove(this); }
    private void OnClick() { if (enabled) value = !value; }

    public static UIToggle GetActiveToggle(int group)
    {
        return list.FirstOrDefault(t => t != null && t.group == group && t.value);
    }
}

public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;
    public int maxRows = 4, maxColumns = 4;
}

public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool Forward = true;
    protected float _factor;

    public void PlayForward() { Play(true); }
    public virtual void Play(bool forward) { Forward = forward; enabled = true; }
    public void ResetToBeginning() { _factor = Forward ? 0f : 1f; Sample(_factor); }

    protected virtual void Update()
    {
        _factor = Mathf.Clamp01(_factor + (Forward ? 1 : -1) * Time.deltaTime / Mathf.Max(duration, 1e-4f));
        Sample(_factor);
        if (Forward ? _factor >= 1f : _factor <= 0f) enabled = false;
    }
    protected virtual void Sample(float factor) { }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void Sample(float factor) { value = Vector3.Lerp(from, to, factor); }
}

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public int frameCount = 1;
    public bool loop = true;
    private bool _playing = true;
    private float _time;

    public bool isPlaying { get { return _playing; } }
    public void Play() { _playing = true; }
    public void Pause() { _playing = false; }
    public void ResetToBeginning() { _playing = true; _time = 0f; }
    public void Reset() { ResetToBeginning(); }

    private void Update()
    {
        // Only a playing flag is kept, and a looping one never stops. No sprite frames change,
        // unlike NGUI, which swaps the sprite's name as frames pass.
        if (!_playing || loop) return;
        _time += Time.deltaTime;
        if (_time >= (float)frameCount / Mathf.Max(framesPerSecond, 1)) _playing = false;
    }
}

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

/* plays a legacy Animation, as NGUI's ActiveAnimation does */
public class ActiveAnimation : MonoBehaviour
{
    public static ActiveAnimation Play(Animation anim, AnimationOrTween.Direction playDirection)
    {
        if (anim == null) return null;
        // The direction is ignored and null is returned, unlike NGUI, which plays in the given
        // direction and returns its ActiveAnimation component.
        anim.Play();
        return null;
    }
}

public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;

    /* a click as NGUI's UICamera delivers it: OnClick to the object; a disabled button takes no click */
    public static void Click(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled) return;
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }
}

public static class NGUITools
{
    public static float soundVolume = 1f;

    public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }
    public static void SetActive(GameObject go, bool state, bool compatibilityMode)
    {
        if (go == null) return;
        if (state) Activate(go.transform, compatibilityMode);
        else go.SetActive(false);
    }

    private static void Activate(Transform t, bool compatibilityMode)
    {
        t.gameObject.SetActive(true);
        if (!compatibilityMode) return;
        for (int i = 0; i < t.childCount; ++i) if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i), true);
    }

    public static void SetActiveChildren(GameObject go, bool state)
    {
        foreach (Transform child in go.transform) SetActive(child.gameObject, state);
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

    public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }
    public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        if (clip == null || volume * soundVolume <= 0.01f) return null;
        // Only the clip's name is recorded and null is returned, unlike NGUI, which plays the clip
        // and returns the AudioSource used.
        AudioSource.Played.Add(clip.name);
        return null;
    }
}

public static class Localization
{
    private static Dictionary<string, string> _values;

    public static string Get(string key)
    {
        if (_values == null)
        {
            _values = new Dictionary<string, string>();
            TextAsset asset = Resources.Load("Localization") as TextAsset;
            if (asset != null)
                foreach (string line in asset.text.Split('\n').Skip(1))
                {
                    int i = line.IndexOf(',');
                    // A key is the text before a line's first comma and its value is all the rest,
                    // so only one language is kept, unlike NGUI, which keeps a column per
                    // language. The first line is skipped as a header.
                    if (i > 0) _values[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r').Replace("\\n", "\n");
                }
        }
        string v;
        return key != null && _values.TryGetValue(key, out v) ? v : key;
    }
}
