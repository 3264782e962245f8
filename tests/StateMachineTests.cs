/*
 * Checks fsm.StateMachine with Probe states that log each call: an unknown id changes nothing, and
 * a switch makes the old state leave before the new one enters with the same arguments, after
 * which updates reach only the new state. The assembly attribute below turns off parallel runs for
 * all test classes, since the in-process tests share one static world.
 */
using System.Collections.Generic;
using fsm;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StateMachineTests
{
    class Probe : IState
    {
        readonly uint mId;
        readonly List<string> mLog;
        /// <summary>
        /// Set on entry, so a test can see which machine entered the state.
        /// </summary>
        public StateMachine machine;

        public Probe(uint id, List<string> log)
        {
            mId = id;
            mLog = log;
        }

        public uint GetStateID() { return mId; }
        public void OnEnter(StateMachine m, IState prev, params object[] param)
        {
            machine = m;
            // The previous state's id, or 0 when there was none, then the arguments joined by
            // commas; with no arguments the line ends in a space, as in "enter 1 from 0 ".
            mLog.Add("enter " + mId + " from " + (prev == null ? 0 : prev.GetStateID()) + " " + string.Join(",", param));
        }
        public void OnLeave(IState next, params object[] param) { mLog.Add("leave " + mId + " to " + next.GetStateID() + " " + string.Join(",", param)); }
        public void OnUpate() { mLog.Add("update " + mId); }
        public void OnFixedUpdate() { mLog.Add("fixed " + mId); }
        public void OnLateUpdate() { mLog.Add("late " + mId); }
    }

    [Fact]
    public void UnknownIdReturnsFalseAndChangesNothing()
    {
        List<string> log = new List<string>();
        StateMachine machine = new StateMachine();
        machine.RegisterState(new Probe(1, log));

        // Switching to an id never registered returns false before any state is current: CurrentID
        // stays 0 and CurrentState null.
        Assert.False(machine.SwitchState(2));
        Assert.Equal(0u, machine.CurrentID);
        Assert.Null(machine.CurrentState);

        Assert.True(machine.SwitchState(1));
        // A failed switch to 7 neither leaves state 1 nor logs anything, so the log holds only the
        // first enter.
        Assert.False(machine.SwitchState(7, "x"));
        Assert.Equal(1u, machine.CurrentID);
        Assert.Equal(new[] { "enter 1 from 0 " }, log);
    }

    [Fact]
    public void CurrentStateLeavesBeforeTheNextEntersWithTheSameParamsAndGetsTheUpdates()
    {
        List<string> log = new List<string>();
        StateMachine machine = new StateMachine();
        Probe second = new Probe(2, log);
        machine.RegisterState(new Probe(1, log));
        machine.RegisterState(second);

        machine.SwitchState(1);
        // The arguments reach both OnLeave of state 1 and OnEnter of state 2; 300f joins as 300.
        Assert.True(machine.SwitchState(2, "target", 300f));
        // Each of the three update calls goes to the current state only.
        machine.OnUpate();
        machine.OnFixedUpdate();
        machine.OnLateUpdate();

        Assert.Equal(new[] { "enter 1 from 0 ", "leave 1 to 2 target,300", "enter 2 from 1 target,300", "update 2", "fixed 2", "late 2" }, log);
        Assert.Same(machine, second.machine);
        Assert.Same(second, machine.CurrentState);
        Assert.Equal(2u, machine.CurrentID);
    }
}
