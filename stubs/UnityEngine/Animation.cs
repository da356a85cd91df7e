// Stand-in of Unity's UnityEngine animation API for this project: an Animator with host-registered states whose
// normalized time advances each frame and whose StateMachineBehaviours get OnStateEnter/Update/Exit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public bool loop { get; internal set; }
        public int shortNameHash => Animator.StringToHash(name ?? "");
        public int nameHash => fullPathHash;
        public int fullPathHash => Animator.StringToHash("Base Layer." + name);
        public int tagHash => 0;
        public bool IsName(string n) => n == name || n == "Base Layer." + name;
        public bool IsTag(string tag) => false;
    }

    public class RuntimeAnimatorController : Object { }
    public class Avatar : Object { }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

    public class Animator : Behaviour
    {
        sealed class State { public string name; public float length; public StateMachineBehaviour[] behaviours; }

        List<State> states = new List<State>();
        State current;
        double normalizedTime;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, int> ints = new Dictionary<string, int>();

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public bool isHuman => avatar != null;
        public bool hasRootMotion => false;
        public int layerCount => 1;
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
        public Vector3 velocity => Vector3.zero;

        // Host: registers a state (the first one registered is the default state) with its clip length in seconds.
        public void AddState(string name, float length, params StateMachineBehaviour[] behaviours) =>
            states.Add(new State { name = name, length = length > 0f ? length : 1f, behaviours = behaviours ?? new StateMachineBehaviour[0] });

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value && (current == null || current.name != name)) Enter(Find(name), 0f);
        }

        public void SetTrigger(string name) => Enter(Find(name), 0f);
        public void ResetTrigger(string name) { }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            var s = Find(stateName);
            if (s == null) { Debug.LogWarning("Animator.Play: state '" + stateName + "' could not be found"); return; }
            if (s == current && float.IsNegativeInfinity(normalizedTime)) return;
            Enter(s, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }

        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float transitionDuration, int layer) => Play(stateName, layer);
        public bool IsInTransition(int layerIndex) => false;
        public float GetLayerWeight(int layerIndex) => 1f;
        public void SetLayerWeight(int layerIndex, float weight) { }
        public void Rebind() => current = null;
        public void Update(float deltaTime) => Advance(deltaTime);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(current);
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;

        State Find(string name)
        {
            if (name == null) return null;
            if (name.StartsWith("Base Layer.")) name = name.Substring(11);
            return states.FirstOrDefault(s => s.name == name);
        }

        AnimatorStateInfo Info(State s) => s == null ? default :
            new AnimatorStateInfo { name = s.name, normalizedTime = (float)normalizedTime, length = s.length, speed = speed, loop = false };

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
            normalizedTime = Math.Round(normalizedTime + deltaTime * speed / current.length, 6);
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
            floats = new Dictionary<string, float>(from.floats);
            bools = new Dictionary<string, bool>(from.bools);
            ints = new Dictionary<string, int>(from.ints);
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool playAutomatically { get; set; } = true;
        public bool Play() => isPlaying = true;
        public bool Play(string animation) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(string name) => isPlaying = false;
        public void CrossFade(string animation) => isPlaying = true;
        public bool IsPlaying(string name) => isPlaying;
    }
}
