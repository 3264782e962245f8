/*
 * Event hub keyed by a uint id. Listeners are grouped in one Register per id, and RequestNotifier
 * calls OnReceive on every listener of that id with the given arguments. The manager is a lazily
 * created singleton on its own GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class Register
{
    public uint mIdx;
    public List<INotifier> mNotifierList = new List<INotifier>();
}

public class NotifierMgr : MonoBehaviour
{
    private static NotifierMgr mInstance = null;

    private Dictionary<uint, Register> mRegisters = new Dictionary<uint, Register>();

    public static NotifierMgr Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameObject("NotifierMgr").AddComponent<NotifierMgr>();
            }
            return mInstance;
        }
    }

    void OnDestroy()
    {
        mRegisters.Clear();
        mRegisters = null;
    }

    public void RegisterNotifier(uint idx, INotifier notifier)
    {   
        Register register;
        if (mRegisters.ContainsKey(idx))
        {
            register = mRegisters[idx];
        }
        else
        {
            register = new Register();
            register.mIdx = idx;
            mRegisters.Add(idx,register);
        }
        // There is no duplicate check: a listener added twice is called twice per request and
        // needs two unregister calls.
        register.mNotifierList.Add(notifier);
        
    }

    public void UnRegisterNotifer(uint idx, INotifier notifier)
    {
        Register register = null;
        if (mRegisters.ContainsKey(idx))
        {
            register = mRegisters[idx];

            // Remove drops only the first occurrence; an emptied Register stays in the dictionary.
            if (register != null && register.mNotifierList.Contains(notifier))
            {
                register.mNotifierList.Remove(notifier);
            }
        }
        else
        {
            Debug.Log(string.Format("{0} notifier is not exists!", idx));
        }
    }

    public void RequestNotifier(uint idx, params object[] param)
    {
        // Ids with no Register are ignored silently.
        if (mRegisters.ContainsKey(idx))
        {
            Register register = mRegisters[idx];
            if (register != null)
            {
                // Iterating a copy lets a listener register or unregister during OnReceive without
                // breaking the loop.
                INotifier[] notifiers = register.mNotifierList.ToArray();

                foreach (INotifier notifier in notifiers)
                {
                    notifier.OnReceive(idx, param);
                }
            }
        }
    }
}
