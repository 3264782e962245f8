/*
 * Base behaviour for a battle unit. Start caches the Animator, runs the subclass OnStart hook,
 * then attaches a MapObjOthers display to the slot_billboard child, and every Unity update phase
 * is forwarded to the unit's own StateMachine. SwitchState stores the target and damage lists that
 * the attack state later reads. Hurt clamps incoming damage to the remaining Hp. AnimationEnd and
 * AnimationHurt hand animation callbacks to whichever state is current.
 */
using System.Collections.Generic;
using fsm;

using UnityEngine;
using DG.Tweening;

/// <summary>
/// Single-bit values (1 and 2), so each side has its own bit; NULL is 0.
/// </summary>
public enum MAPOBJTYPE
{
	MAPOBJTYPE_NULL = 0,
	MAPOBJTYPE_PLAYER = 1 << 0,
	MAPOBJTYPE_ENEMY = 1 << 1,
}

public enum State
{
    /// <summary>
    /// Starts at 1 so each name casts to a distinct uint state id; NpcController compares CurrentID
    /// with (uint)MAPOBJ_STATE_IDLE.
    /// </summary>
    MAPOBJ_STATE_IDLE = 1,
    MAPOBJ_STATE_HURT,
    MAPOBJ_STATE_RUN,
    MAPOBJ_STATE_DIE,
    MAPOBJ_STATE_ATTACK,
}

public class MapObj : MonoBehaviour
{
    private Animator _animator;
    public Animator mAnimator
    {
        get
        {
            return _animator;
        }
    }

    private StateMachine _machine = new StateMachine();
    public StateMachine mStateMachine
    {
        get
        {
            return _machine;
        }
    }

    /// <summary>
    /// Filled by SwitchState and read pairwise by StateAttack, so enemyList[i] takes
    /// enemyDamageList[i].
    /// </summary>
    public List<MapObj> enemyList;
    public List<float> enemyDamageList;
    protected MAPOBJTYPE mType;
    public MapObjOthers mOthers;
    /// <summary>
    /// Index of this unit in NpcController's _players or _enemys, set by InitAttackList and stored
    /// in DetailHp so replays find the same unit; -1 until set.
    /// </summary>
    public int nTagInList = -1;
    /// <summary>
    /// Position saved by StateAttack before it moves to the target, so the unit can tween back.
    /// </summary>
    public Vector3 _lastPosition = Vector3.zero;
    public ObjParam mObjParam = new ObjParam();

    // Use this for initialization
    void Start()
    {
        _animator = transform.GetComponent<Animator>();
        OnStart();

        // Added after OnStart, so subclass OnStart code cannot use mOthers yet; the HurtItem
        // itself is only created in MapObjOthers.Start.
        mOthers = transform.FindChild("slot_billboard").gameObject.AddComponent<MapObjOthers>();
    }

    // Update is called once per frame
    void Update()
    {
        OnUpdate();
        // The subclass hook runs before the state update in the same frame.
        mStateMachine.OnUpate();
    }

    void FixedUpdate()
    {
        mStateMachine.OnFixedUpdate();
    }

    void LateUpdate()
    {
        mStateMachine.OnLateUpdate();
    }

    public MAPOBJTYPE GetMapType()
    {
        return mType;
    }

    public virtual void Play(string clipname)
    {
        // 0.1 is the Animator's normalized transition duration, a tenth of the current state's
        // length.
        mAnimator.CrossFade(clipname, 0.1f);
    }

    public bool SwitchState(State newSatetId, params object[] param)
    {
        // Index 0 is the target list and index 1 the damage list; non-null entries replace the
        // stored lists, and all params are still passed on to the state machine.
        // NpcController.Attack always passes both.
        if (param.Length > 0)
        {
            if (param[0] != null)
            {
                this.enemyList = param[0] as List<MapObj>;
            }
            if (param[1] != null)
            {
                this.enemyDamageList = param[1] as List<float>;
            }
        }
        return this.mStateMachine.SwitchState((uint)newSatetId, param);
    }

    public virtual void OnStart()
    {

    }

    public virtual void OnUpdate()
    {

    }

    public virtual void AnimationEnd(string clipnname)
    {
        // Callbacks are ignored when no state is current; otherwise the current state decides what
        // a clip end means, such as returning to idle or reporting death.
        if (this.mStateMachine.CurrentState != null)
        {
            StateBase state = this.mStateMachine.CurrentState as StateBase;
            state.AnimationEnd(clipnname);
        }
    }

    public virtual void AnimationHurt(string clipnname)
    {
        if (mStateMachine.CurrentState != null)
        {
            StateBase state = mStateMachine.CurrentState as StateBase;
            state.AnimationHurt(clipnname);
        }
    }

    public virtual void Hurt(ref float nDamage)
    {
        // Clamping makes Hp stop at 0 and turns the caller's ref value into the damage actually
        // taken. For example, Hp 300 hit for 500 sets nDamage to 300 and Hp to 0.
        if (nDamage > mObjParam.mHp)
        {
            nDamage = mObjParam.mHp;
        }
        mObjParam.mHp -= nDamage;
    }

    public virtual void Replay()
    {
        // Resets the unit for a new battle or a replay: full Hp, idle state, and both the health
        // widget and the object shown again. Needs mOthers.hurtItem, which MapObjOthers.Start
        // creates.
        mObjParam.mHp = mObjParam.mHpMax;
        this.SwitchState(State.MAPOBJ_STATE_IDLE);
        this.mOthers.hurtItem.gameObject.SetActive(true);
        this.gameObject.SetActive(true);
    }

    public virtual void DestroySelf()
    {
        // Hides rather than destroys, so Replay can bring the unit back.
        this.mOthers.hurtItem.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
