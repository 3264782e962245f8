/*
 * Drives the game's notifier hub, fighter damage, the battle end dialog, the turn loop and the
 * control menu directly in the test process, then undoes what each test registered or opened so
 * the shared singletons stay usable by later tests. Listener is the common probe: it appends its
 * name plus one chosen argument of each notification to a shared log, and can run a callback
 * mid-notification. Timed behaviour runs by stepping frames through PanelTests.Wait or
 * Player.Frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Calls the game's classes in-process, in the stand-in's one static world.
public class BattleRuleTests
{
    /// <summary>
    /// Probe registered with NotifierMgr; arg picks which notification argument is logged, so with
    /// arg 1 a notification sent with (x, 1) logs the name followed by 1.
    /// </summary>
    class Listener : INotifier
    {
        public string name;
        public List<string> log;
        public int arg;
        /// <summary>
        /// Optional hook run after logging, used to act from inside a notification, such as
        /// unregistering itself.
        /// </summary>
        public Action received;

        public void OnReceive(uint nIdx, params object[] param)
        {
            // Listener a receiving argument 1 logs a1.
            log.Add(name + param[arg]);
            if (received != null) received();
        }
    }

    [Fact]
    public void EveryListenerOfAnIdReceivesAndUnregisteringRemovesOneEvenWhileNotified()
    {
        List<string> log = new List<string>();
        Listener a = new Listener { name = "a", log = log }, b = new Listener { name = "b", log = log }, c = new Listener { name = "c", log = log };
        // a unregisters itself while the first notification is still being delivered, and that
        // must not stop b and c from receiving it.
        a.received = () => NotifierMgr.Instance.UnRegisterNotifer(100u, a);
        NotifierMgr.Instance.RegisterNotifier(100u, a);
        NotifierMgr.Instance.RegisterNotifier(100u, b);
        NotifierMgr.Instance.RegisterNotifier(100u, c);
        // c also listens on id 101, so the asserts show a request reaches only the listeners of
        // its own id and c is logged once per request.
        NotifierMgr.Instance.RegisterNotifier(101u, c);

        // Trace: request 1 reaches a, b and c, and a drops out; request 2 then reaches b and c
        // only.
        NotifierMgr.Instance.RequestNotifier(100u, 1);
        NotifierMgr.Instance.RequestNotifier(100u, 2);
        // b is removed from outside any notification, so request 3 reaches c alone.
        NotifierMgr.Instance.UnRegisterNotifer(100u, b);
        NotifierMgr.Instance.RequestNotifier(100u, 3);

        Assert.Equal(new[] { "a1", "b1", "c1", "b2", "c2", "c3" }, log);
    }

    [Fact]
    public void HurtIsClampedToTheHpLeft()
    {
        // The object is deactivated before the component is added, and no frame runs; only the
        // Hurt calls below change HP.
        GameObject go = new GameObject("Fighter");
        go.SetActive(false);
        MapPlayer fighter = go.AddComponent<MapPlayer>();

        // The asserts imply 1000 starting HP: 700 passes whole and leaves 300, then 500 is cut to
        // 300 and HP ends at 0, so damage comes back as what was actually taken.
        float damage = 700;
        fighter.Hurt(ref damage);
        Assert.Equal(700, damage);
        damage = 500;
        fighter.Hurt(ref damage);
        Assert.Equal(300, damage);
        Assert.Equal(0, fighter.mObjParam.mHp);
    }

    [Fact]
    public void TheEndDialogNamesTheSideThatIsLeft()
    {
        // One frame runs after the controller is added, before any battle notification is sent to
        // it.
        NpcController npc = new GameObject("Battle").AddComponent<NpcController>();
        Player.Frame();
        GameObject go = new GameObject("Fighters");
        go.SetActive(false);
        // Both fighters sit on one inactive object, and neither joins a side until the callback
        // passed to EndText adds it.
        MapObj hero = go.AddComponent<MapPlayer>(), foe = go.AddComponent<MapEnemy>();

        Assert.Equal("[aa00cc]正义[-]获得战斗的胜利，是否播放战斗记录？", EndText(() => npc._tempplayers.Add((MapPlayer)hero), hero));
        Assert.Equal("[0099cc]邪恶[-]获得战斗的胜利，是否播放战斗记录？", EndText(() => npc._tempenemys.Add((MapEnemy)foe), foe));
        // The enemy list is emptied and the controller stops listening for attack ends, so later
        // tests that send MAPOBJ_ATTACKEND don't reach it.
        npc._tempenemys.Clear();
        NotifierMgr.Instance.UnRegisterNotifer(Notifier.MAPOBJ_ATTACKEND, npc);
    }

    [Fact]
    public void EachTurnSwitchesItsFighterIntoTheAttackOnce()
    {
        List<string> log = new List<string>();
        // arg 1 logs the second argument of each attack-end notification, so to1 means that
        // argument was 1.
        Listener ends = new Listener { name = "to", log = log, arg = 1 };
        NotifierMgr.Instance.RegisterNotifier(Notifier.MAPOBJ_ATTACKEND, ends);
        // A UI Root holding a Camera and an Allproperty child is built before the 3DRoot prefab is
        // created from resources.
        GameObject ui = new GameObject("UI Root");
        new GameObject("Camera").AddComponent<Camera>().transform.parent = ui.transform;
        new GameObject("Allproperty").transform.parent = ui.transform;
        GameObject root = ResMgr.GetInstance().CreateGameObject("Perfabs/3DRoot", true);

        // Hero1, Hero2, then an enemy, each going back to idle.
        PanelTests.Wait(7.5f);
        // Root, UI and listener are cleaned up before asserting, so a failing assert still leaves
        // nothing behind in the shared world.
        GameObject.Destroy(root);
        GameObject.Destroy(ui);
        NotifierMgr.Instance.UnRegisterNotifer(Notifier.MAPOBJ_ATTACKEND, ends);
        // Only the first three entries are checked, one per turn of the three fighters named
        // above; more turns may end within 7.5 s.
        Assert.Equal(new[] { "to1", "to1", "to1" }, log.GetRange(0, 3));
    }

    [Fact]
    public void SpeedClicksAreIgnoredWhileTheDialogHoldsTheLock()
    {
        List<string> log = new List<string>();
        NotifierMgr.Instance.RegisterNotifier(Notifier.CHANGESPEED, new Listener { name = "speed", log = log });
        PanelMgr.Instance.OpenPannel(PanelType.ControlMenu, PanelShowStyle.None, ArchorPos.BottomCenter);
        // The ConfigMenu dialog opened over the control menu holds the panel lock (PanelTests
        // checks mLockPanel), which is why the click on 4 below must send no CHANGESPEED.
        PanelMgr.Instance.OpenPannel(PanelType.ConfigMenu, PanelShowStyle.None, ArchorPos.Center, 1, "tip");
        Player.Frame();

        ClickControl("4");
        // Closed with the None style and no frame in between, so the lock must be gone at once for
        // the click on 2 to be logged as speed2.
        PanelMgr.Instance.ClosePannel(PanelType.ConfigMenu, PanelShowStyle.None);
        ClickControl("2");
        PanelMgr.Instance.ClosePannel(PanelType.ControlMenu, PanelShowStyle.None);

        Assert.Equal(new[] { "speed2" }, log);
    }

    static void ClickControl(string name)
    {
        // Finds the button by path under the control menu's Control child and calls its onClick
        // delegate directly in place of a user click.
        GameObject button = PanelMgr.mControllMenu.transform.Find("Control/" + name).gameObject;
        button.GetComponent<UIEventListener>().onClick(button);
    }

    // Starts a battle with one side left and ends an attack on that side's fighter.
    static string EndText(Action leaveOneSide, MapObj target)
    {
        // Each call starts a fresh battle before the callback leaves one side, then
        // MAPOBJ_ATTACKEND is sent with null, 0 and the target in a one-item list.
        NotifierMgr.Instance.RequestNotifier(Notifier.STARTBATTLE);
        leaveOneSide();
        NotifierMgr.Instance.RequestNotifier(Notifier.MAPOBJ_ATTACKEND, null, 0u, new List<MapObj> { target });
        // 0.1 s of frames lets the end dialog open before its tip text is read.
        PanelTests.Wait(0.1f);
        string text = PanelMgr.mConfigMenu.mTip.text;
        PanelMgr.Instance.ClosePannel(PanelType.ConfigMenu, PanelShowStyle.CenterScaleBigNomal);
        // The dialog closes with the scale animation, and PanelTests shows the lock lasting until
        // that animation ends, so 0.3 s passes before returning and the next call can open the
        // dialog again.
        PanelTests.Wait(0.3f);
        return text;
    }
}
