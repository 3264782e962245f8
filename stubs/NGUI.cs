// Small working replacement for the NGUI widgets that the game's scripts call (no registry serves
// NGUI): labels, inputs, sliders, click listeners, and tweeners that run on the Unity stand-in's
// simulated time.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    internal float alpha = 1;
}

public class UISprite : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UISlider : MonoBehaviour
{
    float mValue;

    // Stays within 0..1, as NGUI's does.
    public float value
    {
        get { return mValue; }
        set { mValue = Math.Max(0f, Math.Min(1f, value)); }
    }
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    // Runs when the object is clicked.
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener ? listener : go.AddComponent<UIEventListener>();
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

// Plays from where it stands toward its end (forward) or its start (reverse), then calls back.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    float mFactor;
    int mDirection;
    Action mOnFinished;

    public void SetOnFinished(Action callback) { mOnFinished = callback; }
    public void PlayForward() { mDirection = 1; }
    public void PlayReverse() { mDirection = -1; }

    public void ResetToBeginning()
    {
        mFactor = 0;
        OnUpdate(0);
    }

    void Update()
    {
        if (mDirection == 0) return;
        mFactor = Math.Max(0f, Math.Min(1f, mFactor + mDirection * Player.deltaTime / duration));
        OnUpdate(mFactor);
        if (mFactor != (mDirection > 0 ? 1 : 0)) return;
        mDirection = 0;
        if (mOnFinished != null) mOnFinished();
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float factor) { transform.localScale = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;

    protected override void OnUpdate(float factor)
    {
        UILabel label = GetComponent<UILabel>();
        if (label) label.alpha = from + (to - from) * factor;
    }
}
