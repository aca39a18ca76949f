// Stand-in for ClassTypeReference (TypeReferences, Unity asset): a serializable reference to a class by its type name.
using System;
using UnityEngine;

namespace TypeReferences
{
    [Serializable]
    public sealed class ClassTypeReference
    {
        // The type's name (full name, or assembly-qualified); the data loader fills it.
        [SerializeField]
        private string _classRef;

        [NonSerialized]
        private Type type;

        public ClassTypeReference()
        {
        }

        public ClassTypeReference(Type type)
        {
            this.Type = type;
        }

        public Type Type
        {
            get
            {
                if (this.type == null && !string.IsNullOrEmpty(this._classRef))
                {
                    this.type = Resolve(this._classRef);
                }
                return this.type;
            }

            set
            {
                this.type = value;
                this._classRef = value == null ? string.Empty : value.FullName;
            }
        }

        static Type Resolve(string name)
        {
            var t = Type.GetType(name);
            if (t != null)
            {
                return t;
            }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = asm.GetType(name);
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }

        public static implicit operator Type(ClassTypeReference reference)
        {
            return reference == null ? null : reference.Type;
        }

        public override string ToString()
        {
            return this.Type == null ? "(None)" : this.Type.FullName;
        }
    }

    // Limits the classes an inspector offers to those implementing the interface.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ClassImplementsAttribute : PropertyAttribute
    {
        public ClassImplementsAttribute(Type interfaceType)
        {
            this.InterfaceType = interfaceType;
        }

        public Type InterfaceType { get; private set; }
    }
}
