/*
 * Attack state. Entering it tweens the unit beside its first target and then sets the skill
 * animator flag. AnimationHurt applies each stored damage and sends the target to die or hurt.
 * AnimationEnd tweens back and switches to idle. Leaving the state notifies MAPOBJ_ATTACKEND so
 * NpcController can pass the turn.
 */
using fsm;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 攻击
/// </summary>
public class StateAttack : StateBase
{
    public StateAttack(MapObj obj) : base(obj)
    {
    }
    
    public override uint GetStateID()
    {
        return (uint)State.MAPOBJ_STATE_ATTACK;
    }

    public override void OnEnter(StateMachine machine, IState prevState, params object[] param)
    {
        // Saved so AnimationEnd can return the unit here.
        mMapObj._lastPosition = this.mMapObj.transform.position;

        Vector3 targetPos = Vector3.one;
        targetPos.y = this.mMapObj.enemyList[0].transform.position.y;
        targetPos.z = this.mMapObj.enemyList[0].transform.position.z;
        // Half the target's renderer width offsets the stop point: with target x 10 and width 2, a
        // player stops at 9 and an enemy at 11.
        float enemyx = this.mMapObj.enemyList[0].gameObject.GetComponentInChildren<Renderer>().bounds.size.x;
        if (this.mMapObj.GetMapType() == MAPOBJTYPE.MAPOBJTYPE_PLAYER)
        {
            targetPos.x = this.mMapObj.enemyList[0].transform.position.x - enemyx/2 ;
        }
        else
        {
            targetPos.x = this.mMapObj.enemyList[0].transform.position.x + enemyx / 2;
        }

        // The duration shrinks as speed rises: 0.3 s at speed 1, 0.15 s at speed 2.
        Tween tl = this.mMapObj.transform.DOMove(targetPos, 0.3f / SpeedMgr.Instance.Speed);
        tl.OnComplete(
            () =>
            {
                mMapObj.mAnimator.SetBool("skill", true); 
            }
        );
             

    }

    public override void OnLeave(IState nextState, params object[] param)
    {
        // Passes the attacker, the next state's id and the target list; NpcController advances the
        // turn only when that id is idle.
        NotifierMgr.Instance.RequestNotifier(Notifier.MAPOBJ_ATTACKEND, mMapObj, nextState.GetStateID(), this.mMapObj.enemyList);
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
        Tween tl = this.mMapObj.transform.DOMove(this.mMapObj._lastPosition, 0.3f / SpeedMgr.Instance.Speed);
        tl.OnComplete(
            () =>
            {
                this.mMapObj.mAnimator.SetBool("skill", false);
                mMapObj.SwitchState(State.MAPOBJ_STATE_IDLE);
            }
        );
    }

    public override void AnimationHurt(string clipnname)
    {
        base.AnimationHurt(clipnname);

        // Targets and damages are paired by index, and extra entries in the longer list are
        // skipped; Hit has already lowered Hp before the die-or-hurt choice.
        for (int i = 0; i < this.mMapObj.enemyList.Count && i < this.mMapObj.enemyDamageList.Count; i++)
        {
            MapObj enemy = this.mMapObj.enemyList[i];
            float ndamage = this.mMapObj.enemyDamageList[i]; 
            enemy.mOthers.Hit(ndamage);
            if (enemy.mObjParam.mHp <= 0)
            {
                enemy.SwitchState(State.MAPOBJ_STATE_DIE);
            }
            else
            {
                enemy.SwitchState(State.MAPOBJ_STATE_HURT);
            }

        } 
    }
}
