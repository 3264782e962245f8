/*
 * Player-side unit: OnStart marks it as MAPOBJTYPE_PLAYER, registers its idle, attack, hurt and
 * dead states, then enters idle.
 */
using UnityEngine;

/// <summary>
/// 地图物体o
/// </summary>
public class MapPlayer : MapObj
{
    public override void OnStart()
    {
        base.OnStart();
        mType = MAPOBJTYPE.MAPOBJTYPE_PLAYER;
        mStateMachine.RegisterState(new StateIdle(this));
        mStateMachine.RegisterState(new StateAttack(this));
        mStateMachine.RegisterState(new StateHurt(this));
        mStateMachine.RegisterState(new StateDead(this));
        SwitchState(State.MAPOBJ_STATE_IDLE);
    }
}
