/*
 * Death state: entering sets the dead animator flag, and when the death animation ends it sends
 * MAPOBJ_DIE so NpcController hides the unit.
 */
using fsm;
using UnityEngine;

public class StateDead : StateBase
{
    public StateDead(MapObj obj) : base(obj)
    {

    }
    private void Start()
    {
    }
    void Update()
    {
    }
    public override uint GetStateID()
    {
       return (uint)State.MAPOBJ_STATE_DIE;
    }

    public override void OnEnter(StateMachine machine, IState prevState, params object[] param)
    {
       mMapObj.mAnimator.SetBool("dead", true);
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

    public override void AnimationEnd(string clipnname)
    {
        base.AnimationEnd(clipnname);
        // NpcController answers by calling DestroySelf, which only deactivates the unit so Replay
        // can restore it.
        NotifierMgr.Instance.RequestNotifier(Notifier.MAPOBJ_DIE, mMapObj);
    }
}
