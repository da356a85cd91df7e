// Stand-in of Unity's UnityEngine.Component, Behaviour and MonoBehaviour for this project.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject => go;
        public Transform transform => go?.transformComponent;
        public string tag => go.tag;
        internal override string GetName() => go != null ? go.name : base.GetName();
        internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }

        public bool CompareTag(string t) => go.CompareTag(t);

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName) => go.SendMessage(methodName);

        // Per-frame work of engine components (NavMeshAgent, Animator); called by the frame loop while live.
        internal virtual void EngineUpdate() { }

        // Called on a clone made by Instantiate after its fields were copied from the original.
        internal virtual void OnCloned(Component original, System.Collections.Generic.Dictionary<Object, Object> map) { }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        internal bool live;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (!value && live) SetLive(false);
                else if (value) Engine.Wake(this);
            }
        }

        internal void SetLive(bool value)
        {
            live = value;
            OnLive(value);
            Engine.Call(this, value ? "OnEnable" : "OnDisable");
        }

        // Enable/disable hook of engine behaviours (the Animator goes back to its default state).
        internal virtual void OnLive(bool value) { }

        public bool isActiveAndEnabled => live;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.root == routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
    }
}
