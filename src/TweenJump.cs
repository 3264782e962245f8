using UnityEngine;

/// <summary>
/// Moves its object m_nJumps arcs of height mHeight, ending m_delta away from where it started.
/// </summary>
public class TweenJump : UITweener
{
    public float mHeight;
    public int m_nJumps = 1;
    public Vector3 m_delta;

    private Vector3 mStart;

    void Awake()
    {
        mStart = transform.localPosition;
    }

    protected override void OnUpdate(float factor)
    {
        float arc = (float)System.Math.Abs(System.Math.Sin(System.Math.PI * m_nJumps * factor)) * mHeight;
        transform.localPosition = mStart + m_delta * factor + new Vector3(0, arc, 0);
    }
}
