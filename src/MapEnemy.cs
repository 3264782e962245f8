/*
 * Enemy map object: on start it marks its type as enemy, registers idle, attack, hurt and dead
 * states, and enters idle.
 */
using UnityEngine;

/// <summary>
/// 敌人目标
/// </summary>
public class MapEnemy : MapObj
{
    public override void OnStart()
    {
        base.OnStart();

        mType = MAPOBJTYPE.MAPOBJTYPE_ENEMY;

        //注册状态
        mStateMachine.RegisterState(new StateIdle(this));
        mStateMachine.RegisterState(new StateAttack(this));
        mStateMachine.RegisterState(new StateHurt(this));
        mStateMachine.RegisterState(new StateDead(this));

        SwitchState(State.MAPOBJ_STATE_IDLE);
    }

}
