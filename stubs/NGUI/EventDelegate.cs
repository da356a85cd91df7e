// Stand-in of NGUI's EventDelegate for this project: a parameterless callback kept in the lists that buttons, toggles, sliders and tweens run.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // Target and method name are kept like serialized data, so Instantiate remaps a callback on a cloned object to the clone.
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) => Set(call);

    void Set(Callback call)
    {
        mCallback = call;
        mTarget = call?.Target as MonoBehaviour;
        mMethodName = mTarget != null ? call.Method.Name : null;
    }

    Callback GetCallback()
    {
        if (ReferenceEquals(mTarget, null) || string.IsNullOrEmpty(mMethodName)) return mCallback;
        if (mCallback != null && ReferenceEquals(mCallback.Target, mTarget)) return mCallback;
        mCallback = null;
        for (var t = mTarget.GetType(); t != null && mCallback == null; t = t.BaseType)
        {
            var m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                null, Type.EmptyTypes, null);
            if (m != null && m.ReturnType == typeof(void)) mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
        }
        return mCallback;
    }

    // Runs the callback (skipped when its target component was destroyed); exceptions propagate to the caller.
    public bool Execute()
    {
        if (!ReferenceEquals(mTarget, null) && mTarget == null) return false;
        var call = GetCallback();
        if (call == null) return false;
        call();
        return true;
    }

    // Runs each delegate of the list in order; one removed from the list by an earlier callback is skipped.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray())
            if (d != null && list.Contains(d)) d.Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null) return null;
        foreach (var d in list)
            if (d != null && Equals(d.GetCallback(), callback)) return d;
        var added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }
}
