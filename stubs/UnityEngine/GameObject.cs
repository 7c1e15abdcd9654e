// Stands in for Unity: GameObject (components, active state, tags, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal bool m_Activo = true;
        internal bool m_Asset;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Host.escena.Add(this);
            transform = new Transform();
            Adjuntar(transform);
        }

        internal void Adjuntar(Component c)
        {
            c.m_GameObject = this;
            componentes.Add(c);
            if (c is MonoBehaviour b && !m_Asset)
            {
                Host.comportamientos.Add(b);
                Host.sinStart.Add(b);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Serializador.Nuevo(componentType);
            Adjuntar(c);
            Serializador.Defaults(c, componentType, 0);
            return c;
        }

        public bool activeSelf => m_Activo;

        public bool activeInHierarchy => m_Activo && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        // Deactivating stops the coroutines of the behaviours that are no longer active.
        public void SetActive(bool value)
        {
            if (m_Destroyed || m_Activo == value) return;
            m_Activo = value;
            if (!value) Corrutinas.DetenerInactivas();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>()
        {
            foreach (var c in componentes)
                if (c is T t) return t;
            return default;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        // Looks at this object itself first, then at active children, depth first.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            // The object's own component is returned even when the object is inactive; in Unity,
            // with includeInactive false, components are found only on active objects.
            T propio = GetComponent<T>();
            if (propio != null) return propio;
            foreach (var hijo in transform.hijos)
            {
                if (!includeInactive && !hijo.gameObject.m_Activo) continue;
                T t = hijo.gameObject.GetComponentInChildren<T>(includeInactive);
                if (t != null) return t;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var lista = new List<T>();
            if (includeInactive || activeInHierarchy) Recoger(lista, includeInactive);
            return lista.ToArray();
        }

        private void Recoger<T>(List<T> lista, bool includeInactive)
        {
            foreach (var c in componentes)
                if (c is T t) lista.Add(t);
            foreach (var hijo in transform.hijos)
                if (includeInactive || hijo.gameObject.m_Activo) hijo.gameObject.Recoger(lista, includeInactive);
        }

        // Active objects only, the first in creation order.
        public static GameObject Find(string name)
        {
            // The whole name is compared as one string here; Unity reads a name containing '/' as
            // a path through the hierarchy.
            foreach (var go in Host.escena)
                if (!go.m_Destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined just gives an empty array in this stub, while Unity
            // throws for an undefined tag.
            var lista = new List<GameObject>();
            foreach (var go in Host.escena)
                if (!go.m_Destroyed && go.tag == tag && go.activeInHierarchy) lista.Add(go);
            return lista.ToArray();
        }
    }
}
