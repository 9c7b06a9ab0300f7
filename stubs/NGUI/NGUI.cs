// Stand-in for NGUI: widgets, slider, button, toggle, event delegates and listener, position tween and sound.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public float fillAmount = 1;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
    public float value = 1;
}

public class UIPlaySound : MonoBehaviour
{
}

public class EventDelegate
{
    public delegate void Callback();

    Callback callback;

    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate { callback = callback }); }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>A click on a disabled or inactive button does nothing.</summary>
    void OnClick()
    {
        if (enabled && gameObject.activeInHierarchy) EventDelegate.Execute(onClick);
    }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool state;

    /// <summary>A new state runs onChange with current set to this toggle.</summary>
    public bool value
    {
        get { return state; }
        set
        {
            if (state == value) return;
            state = value;
            UIToggle previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    void OnClick()
    {
        if (enabled && gameObject.activeInHierarchy) value = !value;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);

    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }
}

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;

    /// <summary>
    /// Moves to the end position at once, where NGUI's TweenPosition animates there over its
    /// duration.
    /// </summary>
    public void PlayForward() { transform.localPosition = to; }

    public void PlayReverse() { transform.localPosition = from; }
}
