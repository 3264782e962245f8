/*
 * Idle state with no behaviour; its id is what NpcController polls to know the head unit is ready
 * to attack.
 */
using fsm;
/// <summary>
/// 等待
/// </summary>
public class StateIdle : StateBase
{
    public StateIdle(MapObj obj) : base(obj)
    {
        
    }
     
    public override uint GetStateID()
    {
       return (uint)State.MAPOBJ_STATE_IDLE;
    }

    public override void OnEnter(StateMachine machine, IState prevState, params object[] param)
    {
    }

    public override void OnLeave(IState nextState, params object[] param)
    {
    }

    public override void OnUpate()
    {
    }

    public override void OnFixedUpdate()
    {
    }

    public override void OnLateUpdate()
    {
    }

    /// <summary>
    /// Animation ends in idle are ignored, so stray clip callbacks change nothing.
    /// </summary>
    public override void AnimationEnd(string clipnname)
    {
    }
    
}
