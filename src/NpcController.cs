/*
 * Runs an auto-battle between _players and _enemys and can replay it. attacklist is a turn queue:
 * Update lets its head attack once that head is idle. The MAPOBJ_ATTACKEND notification, sent when
 * an attack state is left, removes the head and requeues it at the back in live play. It also
 * passes that attack's targets to DeleteObj, which drops dead units and ends the battle when a
 * side is empty. Live attacks pick random targets and damage and record each one as a DetailHp in
 * mDetailList. Replay resets every unit and drives the turns from that queue instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NpcController : MonoBehaviour , INotifier
{
    /// <summary>
    /// Full rosters; the nTagInList values stored in DetailHp are indexes into these.
    /// </summary>
    public List<MapPlayer> _players = new List<MapPlayer>();
    public List<MapEnemy> _enemys = new List<MapEnemy>();
    /// <summary>
    /// Survivors of the current run, refilled from the rosters at start or replay. DeleteObj
    /// removes dead units, so random targets and the win check use only these.
    /// </summary>
    public List<MapPlayer> _tempplayers = new List<MapPlayer>();
    public List<MapEnemy> _tempenemys = new List<MapEnemy>();

    /// <summary>
    /// _end is true between battles and starts true, so the first StarBattle can run; _attack marks
    /// live play and _replay marks playback.
    /// </summary>
    private bool _end = true;
    private bool _attack;
    private bool _replay;
    
    /// <summary>
    /// Turn order; index 0 is the unit whose attack is in progress or due next.
    /// </summary>
    private List<MapObj> attacklist = new List<MapObj>();
    /// <summary>
    /// Recorded hits in attack order; replay peeks at the front and dequeues it when that attack
    /// ends.
    /// </summary>
    private Queue<DetailHp> mDetailList = new Queue<DetailHp>();
    
    void Start()
    {
        NotifierMgr.Instance.RegisterNotifier(Notifier.MAPOBJ_ATTACKEND, this);
        NotifierMgr.Instance.RegisterNotifier(Notifier.MAPOBJ_DIE, this);
        NotifierMgr.Instance.RegisterNotifier(Notifier.CHANGESPEED, this);
        NotifierMgr.Instance.RegisterNotifier(Notifier.REPLAY, this);
        NotifierMgr.Instance.RegisterNotifier(Notifier.STARTBATTLE, this);

        // The first battle starts two seconds after Start; a STARTBATTLE notification can also
        // start one.
        Invoke("StarBattle", 2.0f);
    }
    void StarBattle()
    {
        // Ignored while a battle runs, since _end is cleared here and set again only when one side
        // is wiped out.
        if (_end)
        {
            _end = false;
            _replay = false;
            _attack = true;
            // Also clears the previous recording, so a new battle's record replaces the old one.
            InitAttackList();

            // CHANGEICON is sent with false when a battle or replay starts and with true when it
            // ends.
            NotifierMgr.Instance.RequestNotifier(Notifier.CHANGEICON, false);
            this.ChangeSpeed(1);
        }
    }

    void Replay()
    {
        // Runs at most once until the next StarBattle, since only StarBattle clears _replay.
        if (!_replay)
        {
            // mDetailList is deliberately left intact because it drives the playback.
            _end = false;
            _replay = true;
            _attack = false;

            NotifierMgr.Instance.RequestNotifier(Notifier.CHANGEICON, false);

            attacklist.Clear();
            _tempplayers.Clear();
            _tempenemys.Clear();
            _tempplayers.AddRange(_players);
            _tempenemys.AddRange(_enemys);

            // Every unit, including units hidden by DestroySelf, gets full Hp and idle, so the
            // recorded hits land on the same starting state.
            for (int i = 0; i < _players.Count; i++)
            {
                MapPlayer obj = _players[i];
                obj.Replay();
            }
            for (int i = 0; i < _enemys.Count; i++)
            {
                MapEnemy obj = _enemys[i];
                obj.Replay();
            }
            this.ChangeSpeed(1);

            // Loads only the first recorded attacker; each later one is added when the previous
            // attack ends.
            GetReplayAttack();
        }
    }

    void GetReplayAttack()
    {
        // An empty recording leaves attacklist empty, so Update never triggers an attack.
        if (mDetailList.Count > 0)
        {
            DetailHp detail = mDetailList.Peek();
            if (detail.nAttackType == MAPOBJTYPE.MAPOBJTYPE_PLAYER)
            {
                // nAttack is the roster index saved from nTagInList, so the same unit attacks
                // again.
                attacklist.Add(_players[detail.nAttack]);
            }
            else if (detail.nAttackType == MAPOBJTYPE.MAPOBJTYPE_ENEMY)
            {
                attacklist.Add(_enemys[detail.nAttack]);
            }
        }
    }

    void Update()
    {
        if (!_end)
        {
            if (_replay || _attack)
            {
                if (attacklist.Count > 0)
                {
                    MapObj obj = attacklist[0];
                    // Waiting for idle keeps one attack at a time, because the head stays in
                    // attack state until it has tweened back and switched to idle.
                    if (obj.mStateMachine.CurrentID == (uint)State.MAPOBJ_STATE_IDLE)
                    {
                        this.Attack();
                    }
                }
            }
        }
        
    }

    #region AttackFunciton
    void InitAttackList()
    {
        // All players are queued ahead of all enemies, so with 2 of each the turn order is P0, P1,
        // E0, E1, then repeats.
        attacklist.Clear();
        _tempplayers.Clear();
        _tempenemys.Clear();
        _tempplayers.AddRange(_players);
        _tempenemys.AddRange(_enemys);

        this.mDetailList.Clear();
        for (int i = 0; i < _players.Count; i++)
        {
            MapPlayer obj = _players[i];
            obj.nTagInList = i;
            obj.Replay();
            attacklist.Add(obj);
        }
        for (int i = 0; i < _enemys.Count; i++)
        {
            MapEnemy obj = _enemys[i];
            obj.nTagInList = i;
            obj.Replay();
            attacklist.Add(obj);
        }
    }

    void ChangeSpeed(float speed)
    {
        // Skipped when unchanged. Only survivors in the temp lists get the new animator speed;
        // SpeedMgr.Speed also scales StateAttack's move tweens.
        if (speed == SpeedMgr.Instance.Speed)
            return;
        foreach (MapPlayer obj in _tempplayers)
        {
            obj.mAnimator.speed = speed;
        }
        foreach (MapEnemy obj in _tempenemys)
        {
            obj.mAnimator.speed = speed;
        }
        SpeedMgr.Instance.Speed = speed;
    }

    void Attack()
    {
        if (this._replay)
        {
            // Uses the recorded target index and damage in place of random ones, taking the target
            // from the side opposite the head.
            if (mDetailList.Count > 0)
            {
                MapObj obja = attacklist[0];
                DetailHp detail = mDetailList.Peek();
                if (obja)
                {
                    if (obja.GetMapType() == MAPOBJTYPE.MAPOBJTYPE_ENEMY)
                    {
                        Attack(_players[detail.nHurter], detail.nDamage);
                    }
                    else if (obja.GetMapType() == MAPOBJTYPE.MAPOBJTYPE_PLAYER)
                    {
                        Attack(_enemys[detail.nHurter], detail.nDamage);
                    }
                }
            }
        }
        else
        { 
            MapObj obja = attacklist[0];
            if (obja)
            {
                MapObj objb = null;
                float nDamage = 0;
                if (obja.GetMapType() == MAPOBJTYPE.MAPOBJTYPE_ENEMY)
                {
                    // Random.Range with ints excludes the max, so any survivor index from 0 to
                    // Count-1 can be picked; the float overload gives damage from 100 to 1000
                    // inclusive.
                    int nrandom = Random.Range(0, _tempplayers.Count);
                    objb = _tempplayers[nrandom];
                    nDamage = Random.Range(100f, 1000f);
                }
                else if (obja.GetMapType() == MAPOBJTYPE.MAPOBJTYPE_PLAYER)
                {
                    int nrandom = Random.Range(0, _tempenemys.Count);
                    objb = _tempenemys[nrandom];
                    nDamage = Random.Range(100f, 1000f);
                }
                Attack(objb, nDamage);

                // Records the hit with roster indexes rather than references, so Replay can repeat
                // it against reset units.
                if (objb != null)
                {
                    DetailHp detil = new DetailHp();
                    detil.nAttackType = obja.GetMapType();
                    detil.nAttack = obja.nTagInList;
                    detil.nHurtType = objb.GetMapType();
                    detil.nHurter = objb.nTagInList;
                    detil.nDamage = nDamage;
                    mDetailList.Enqueue(detil);
                }
            }
        }
    }

    void Attack(MapObj hurt , float damage)
    {
        // The queue head always attacks; the single target and damage become enemyList[0] and
        // enemyDamageList[0] for StateAttack.
        MapObj obja = attacklist[0];
        if (obja)
        {
            obja.SwitchState(State.MAPOBJ_STATE_ATTACK, new List<MapObj> { hurt }, new List<float> { damage });
        }
    }
    void DeleteObj(MapObj obj)
    {
        // Living units are kept. A dead one leaves the survivors and the turn queue, so it is
        // neither targeted nor given a turn.
        if (obj.mObjParam.mHp <= 0)
        {
            if (obj.GetMapType() == MAPOBJTYPE.MAPOBJTYPE_ENEMY)
            {
                _tempenemys.Remove(obj as MapEnemy);
            }
            else if (obj.GetMapType() == MAPOBJTYPE.MAPOBJTYPE_PLAYER)
            {
                _tempplayers.Remove(obj as MapPlayer);
            }
            this.attacklist.Remove(obj);
        }
        int nwin = 1;
        // Enemies are checked first, so if both sides are empty the player side wins (nwin 1).
        if (_tempenemys.Count == 0)
        {
            _end = true;
            nwin = 1;
            NotifierMgr.Instance.RequestNotifier(Notifier.CHANGEICON, true);
        }
        else if (_tempplayers.Count == 0)
        {
            _end = true;
            nwin = 0;
            NotifierMgr.Instance.RequestNotifier(Notifier.CHANGEICON, true);
        }
        if (_end)
        {
            // The prompt is shown only after a live battle, not after a replay; its message names
            // the winning side and asks whether to play the battle record.
            if (_attack)
            {
                //配置菜单选项
                if (nwin == 1)
                {
                    PanelMgr.Instance.OpenPannel(PanelType.ConfigMenu, PanelShowStyle.CenterScaleBigNomal, ArchorPos.Center, 1, "[aa00cc]正义[-]获得战斗的胜利，是否播放战斗记录？");
                }
                else
                {
                    PanelMgr.Instance.OpenPannel(PanelType.ConfigMenu, PanelShowStyle.CenterScaleBigNomal, ArchorPos.Center, 1, "[0099cc]邪恶[-]获得战斗的胜利，是否播放战斗记录？");
                }
            }
        }
    }
    #endregion AttackFunciton
    public void OnReceive(uint nIdx, params object[] param)
    {
        switch (nIdx)
        {
            case Notifier.STARTBATTLE:
                {
                    StarBattle();
                }
                break;
            case Notifier.REPLAY:
                {
                    this.Replay();
                }
                break;
            case Notifier.CHANGESPEED:
                {
                    // param[0] must be a boxed float; a boxed int or double would make this
                    // unboxing cast throw.
                    ChangeSpeed((float)param[0]);
                }
                break;
            case Notifier.MAPOBJ_ATTACKEND:
                {
                    MapObj curobj = param[0] as MapObj;
                    uint statenext = (uint)param[1];
                    // The turn advances only when the sender is the current head and is returning
                    // to idle. Live play moves it to the back; replay consumes the recorded hit
                    // and loads the next attacker.
                    if (curobj != null && curobj == attacklist[0] && statenext == (uint)State.MAPOBJ_STATE_IDLE)
                    {
                        this.attacklist.RemoveAt(0);
                        if (!this._replay)
                        {
                            attacklist.Add(curobj);
                        }
                        else
                        {
                            this.mDetailList.Dequeue();
                            this.GetReplayAttack();
                        }
                    }

                    //死亡角色处理
                    List<MapObj> list = param[2] as List<MapObj>;
                    // param[2] is the attacker's enemyList; each target is checked whether or not
                    // the turn advanced.
                    if (list != null)
                    {
                        foreach (MapObj o in list)
                        {
                            DeleteObj(o);
                        }
                    }
                }
                break;
            case Notifier.MAPOBJ_DIE:
                {
                    // Sent by StateDead when its animation ends; the unit is hidden, not
                    // destroyed.
                    MapObj obj = param[0] as MapObj;
                    obj.DestroySelf();
                }
                break;
            default:break;
        }
    }
}
