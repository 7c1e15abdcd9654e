// Stands in for Unity: UnityEngine.Object (name, "fake null" after Destroy, Instantiate, Destroy,
// FindAnyObjectByType) and ScriptableObject.
using System;

namespace UnityEngine
{
    /// <summary>
    /// An object marked destroyed converts to false and compares equal to null, while still being a
    /// live reference. Instantiate hands the copying to Serializador, and Destroy queues the object
    /// with Host until the end of the frame.
    /// </summary>
    public class Object
    {
        private string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.name : m_Name;
            set { if (this is Component c) c.gameObject.name = value; else m_Name = value; }
        }

        public override string ToString() => m_Destroyed ? "null" : $"{name} ({GetType().FullName})";

        // A destroyed object is false and equals null, as in Unity.
        public static implicit operator bool(Object o) => o is not null && !o.m_Destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNulo = a is null || a.m_Destroyed, bNulo = b is null || b.m_Destroyed;
            if (aNulo || bNulo) return aNulo && bNulo;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other)
        {
            if (other != null && other is not Object) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Serializador.Clonar(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Serializador.Clonar(original, parent);

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Host.DestruirAlFinal(obj);

        // Only components on active objects, the first in creation order.
        public static T FindAnyObjectByType<T>() where T : Object
        {
            foreach (var go in Host.escena)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.componentes)
                    if (c is T t) return t;
            }
            return null;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Serializador.Nuevo(type);
            Serializador.Defaults(so, type, 0);
            return so;
        }
    }
}
