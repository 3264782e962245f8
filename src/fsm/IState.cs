/*
 * Contract for every state the StateMachine runs, identified by the uint from GetStateID.
 */
namespace fsm
{
    public interface IState
    {
        uint GetStateID();
        void OnEnter(StateMachine machine, IState prevState, params object[] param);
        void OnLeave(IState nextState, params object[] param);
        void OnUpate();
        void OnFixedUpdate();
        void OnLateUpdate();
    }
}
