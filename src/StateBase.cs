using fsm;

/// <summary>
/// State base Class
/// </summary>
public abstract class StateBase : IState
{
    protected MapObj mMapObj;

    public abstract uint GetStateID();
    public abstract void OnEnter(StateMachine machine, IState prevState, params object[] param);
    public abstract void OnLeave(IState nextState, params object[] param);
    public abstract void OnUpate();
    public abstract void OnFixedUpdate();
    public abstract void OnLateUpdate();

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="obj">Owner of the state</param>
    protected StateBase(MapObj obj)
    {
        mMapObj = obj;
    }

    // you can override these callbacks

    public virtual void AnimationEnd(string clipnname){}
    /// <summary>
    /// Empty defaults so states without animation reactions need no overrides.
    /// </summary>
    public virtual void AnimationHurt(string clipnname) { }
}
