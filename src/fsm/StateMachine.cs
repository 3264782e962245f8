using System.Collections.Generic;

namespace fsm
{
    /// <summary>
    /// Keeps states by id and runs the current one.
    /// </summary>
    public class StateMachine
    {
        private Dictionary<uint, IState> _states = new Dictionary<uint, IState>();
        private IState _current;

        public IState CurrentState
        {
            get { return _current; }
        }

        /// <summary>
        /// 0 until the first switch.
        /// </summary>
        public uint CurrentID
        {
            get { return _current == null ? 0 : _current.GetStateID(); }
        }

        public void RegisterState(IState state)
        {
            _states[state.GetStateID()] = state;
        }

        /// <summary>
        /// An id that isn't registered returns false and changes nothing; otherwise the current
        /// state leaves and the new one enters, both with the same params.
        /// </summary>
        public bool SwitchState(uint id, params object[] param)
        {
            IState next;
            if (!_states.TryGetValue(id, out next))
            {
                return false;
            }
            IState prev = _current;
            if (prev != null)
            {
                prev.OnLeave(next, param);
            }
            _current = next;
            next.OnEnter(this, prev, param);
            return true;
        }

        public void OnUpate()
        {
            if (_current != null) _current.OnUpate();
        }

        public void OnFixedUpdate()
        {
            if (_current != null) _current.OnFixedUpdate();
        }

        public void OnLateUpdate()
        {
            if (_current != null) _current.OnLateUpdate();
        }
    }
}
