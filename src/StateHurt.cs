/*
 * Hurt state: sets the hurt animator flag on entry and, when the clip ends, clears it and returns
 * a still-living unit to idle.
 */
using fsm;

public class StateHurt : StateBase
{ 
    public StateHurt(MapObj obj) : base(obj)
    {
        
    }
     
    public override uint GetStateID()
    {
        return (uint)State.MAPOBJ_STATE_HURT;
        
    }

    public override void OnEnter(StateMachine machine, IState prevState, params object[] param)
    {
        mMapObj.mAnimator.SetBool("hurt", true);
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
        // StateAttack enters this state only with Hp above 0; at 0 or below, this logs and stays
        // in the hurt state.
        if (mMapObj.mObjParam.mHp <= 0)
        {
            UnityEngine.Debug.Log("error end!");
        }
        else
        {
            mMapObj.mAnimator.SetBool("hurt", false);
            mMapObj.SwitchState(State.MAPOBJ_STATE_IDLE);
        }
    }
}
