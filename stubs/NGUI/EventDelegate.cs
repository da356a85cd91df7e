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
    [SerializeField] MonoBehaviour target;
    [SerializeField] string methodName;
    Callback callback;

    public EventDelegate() { }
    public EventDelegate(Callback call) => Set(call);

    void Set(Callback call)
    {
        callback = call;
        target = call?.Target as MonoBehaviour;
        methodName = target != null ? call.Method.Name : null;
    }

    Callback GetCallback()
    {
        if (ReferenceEquals(target, null) || string.IsNullOrEmpty(methodName)) return callback;
        if (callback != null && ReferenceEquals(callback.Target, target)) return callback;
        callback = null;
        for (var t = target.GetType(); t != null && callback == null; t = t.BaseType)
        {
            var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                null, Type.EmptyTypes, null);
            if (m != null && m.ReturnType == typeof(void)) callback = (Callback)Delegate.CreateDelegate(typeof(Callback), target, m);
        }
        return callback;
    }

    // Runs the callback (skipped when its target component was destroyed); exceptions propagate to the caller.
    public bool Execute()
    {
        if (!ReferenceEquals(target, null) && target == null) return false;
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
