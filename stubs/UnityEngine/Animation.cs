// Stand-in of Unity's UnityEngine animation API for this project: an Animator with host-registered states whose
// normalized time advances each frame and whose StateMachineBehaviours get OnStateEnter/Update/Exit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs here, so nothing else happens on creation, whereas Unity calls
        /// Awake and OnEnable on a ScriptableObject made by CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        sealed class State { public string name; public float length; public StateMachineBehaviour[] behaviours; }

        List<State> states = new List<State>();
        State current;
        double normalizedTime;

        // Host: registers a state (the first one registered is the default state) with its clip length in seconds.
        public void AddState(string name, float length, params StateMachineBehaviour[] behaviours) =>
            states.Add(new State { name = name, length = length > 0f ? length : 1f, behaviours = behaviours ?? new StateMachineBehaviour[0] });

        public void Play(string stateName)
        {
            var s = Find(stateName);
            if (s == null) { Debug.LogWarning("Animator.Play: " + name + " has no state named '" + stateName + "'"); return; }
            if (s == current) return;
            Enter(s, 0f);
        }

        State Find(string name)
        {
            if (name == null) return null;
            return states.FirstOrDefault(s => s.name == name);
        }

        AnimatorStateInfo Info(State s) => s == null ? default :
            new AnimatorStateInfo { normalizedTime = (float)normalizedTime, length = s.length };

        void Enter(State s, float time)
        {
            if (s == null) return;
            if (current != null) Notify(current, (b, i) => b.OnStateExit(this, i, 0));
            current = s;
            normalizedTime = time;
            Notify(s, (b, i) => b.OnStateEnter(this, i, 0));
        }

        void Notify(State s, Action<StateMachineBehaviour, AnimatorStateInfo> call)
        {
            var info = Info(s);
            foreach (var b in s.behaviours)
            {
                try { call(b, info); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        void Advance(float deltaTime)
        {
            if (current == null && states.Count > 0) Enter(states[0], 0f);
            if (current == null) return;
            normalizedTime = Math.Round(normalizedTime + deltaTime / current.length, 6);
            Notify(current, (b, i) => b.OnStateUpdate(this, i, 0));
        }

        internal override void EngineUpdate() => Advance(Time.deltaTime);

        internal override void OnLive(bool value)
        {
            if (!value) { current = null; normalizedTime = 0; }
        }

        internal override void OnCloned(Component original, Dictionary<Object, Object> map)
        {
            var from = (Animator)original;
            states = from.states.Select(s => new State
            {
                name = s.name, length = s.length,
                behaviours = s.behaviours.Select(b => (StateMachineBehaviour)b.CloneObject()).ToArray()
            }).ToList();
            current = null;
            normalizedTime = 0;
        }
    }
}
