// Stand-in of Unity's UnityEngine.GameObject for this project: components, activation, lookups, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool active = true;
        internal bool isAsset;
        internal bool deferAwake;
        internal SceneData sceneData;
        string tagValue = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            transformComponent = new Transform();
            transformComponent.go = this;
            components.Add(transformComponent);
            Engine.Register(this);
        }

        public Transform transform => transformComponent;
        public GameObject gameObject => this;
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, and null becomes "Untagged"; Unity throws when a
        /// tag is set that is not defined in the project's tag settings.
        /// </summary>
        public string tag { get => tagValue; set => tagValue = value ?? "Untagged"; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transformComponent.parentTransform == null || transformComponent.parentTransform.go.activeInHierarchy);

        public bool CompareTag(string t) => tagValue == t;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (value && !was && activeInHierarchy) Engine.Activate(this);
            else if (!value && was) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

        public T GetComponent<T>() { foreach (var c in components) if (!c.destroyed && c is T t) return t; return default; }
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => Walk(false).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Walk(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        // Self first, then children depth-first; without includeInactive an inactive object hides its subtree.
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !ActiveForLookup()) yield break;
            yield return this;
            foreach (var child in transformComponent.children.ToArray())
                foreach (var g in child.go.Walk(includeInactive)) yield return g;
        }

        internal bool ActiveForLookup() => !destroyed && activeInHierarchy;

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage: nothing on " + name + " handles " + methodName + ".");
        }

        public static GameObject Find(string name) => Engine.FindGameObject(name);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
