// Stand-in of Unity's UnityEngine attributes for this project (serialization and editor hints).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type Required;
        public RequireComponent(Type requiredComponent) { Required = requiredComponent; }
    }
}
