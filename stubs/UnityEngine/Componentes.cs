// Stands in for Unity: Component, Transform, Behaviour, MonoBehaviour and the built-in components and
// assets the scripts use (Collider, Renderer, Material, Camera, Animator, Sprite, TextAsset).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    // Children follow their parent's position; rotation and scale are not carried down the hierarchy.
    public class Transform : Component
    {
        internal Vector3 m_Local;
        internal Quaternion m_Rotacion = Quaternion.identity;
        internal Vector3 m_Escala = Vector3.one;
        private Transform m_Padre;
        internal readonly List<Transform> hijos = new List<Transform>();

        public Vector3 localPosition { get => m_Local; set => m_Local = value; }

        public Vector3 position
        {
            get => m_Padre is null ? m_Local : m_Padre.position + m_Local;
            set => m_Local = m_Padre is null ? value : value - m_Padre.position;
        }

        public Quaternion rotation { get => m_Rotacion; set => m_Rotacion = value; }
        public Quaternion localRotation { get => m_Rotacion; set => m_Rotacion = value; }
        public Vector3 eulerAngles { get => m_Rotacion.eulerAngles; set => m_Rotacion = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        public Vector3 localScale { get => m_Escala; set => m_Escala = value; }

        public Transform parent { get => m_Padre; set => SetParent(value, true); }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 mundo = position;
            m_Padre?.hijos.Remove(this);
            m_Padre = parent;
            parent?.hijos.Add(this);
            if (worldPositionStays) position = mundo;
            if (!gameObject.activeInHierarchy) Corrutinas.DetenerInactivas();
        }

        public int childCount => hijos.Count;
        public Transform GetChild(int index) => hijos[index];
        /// <summary>
        /// For an object with no parent this stub always gives 0, while Unity gives the object's
        /// index among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => m_Padre is null ? 0 : m_Padre.hijos.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            // An object with no parent keeps its place here, while Unity moves it among the
            // scene's root objects.
            if (m_Padre is null) return;
            var l = m_Padre.hijos;
            l.Remove(this);
            l.Insert(Math.Clamp(index, 0, l.Count), this);
        }

        internal void QuitarDelPadre() => m_Padre?.hijos.Remove(this);
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        /// <summary>
        /// The setter only stores the flag in this stub; in Unity, changing enabled on an active
        /// object also calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Iniciado;

        public Coroutine StartCoroutine(IEnumerator routine) => Corrutinas.Iniciar(this, routine);
        public void StopCoroutine(Coroutine routine) => Corrutinas.Detener(routine);
        public void StopCoroutine(IEnumerator routine) => Corrutinas.Detener(this, routine);
        public void StopAllCoroutines() => Corrutinas.DetenerTodas(this);
        public static void print(object message) => Debug.Log(message);
    }

    // Any collider: it only makes its object clickable and hit by Physics.Raycast.
    public class Collider : Component { }

    public class Renderer : Component
    {
        [SerializeField] private Material m_Material;

        // As in Unity, reading material gives this renderer its own copy of a shared material.
        public Material material
        {
            get
            {
                if (m_Material is null || !ReferenceEquals(m_Material.dueño, this))
                {
                    m_Material = m_Material is null ? new Material() : new Material(m_Material);
                    m_Material.dueño = this;
                }
                return m_Material;
            }
            set { m_Material = value; if (value is not null) value.dueño = this; }
        }

        public Material sharedMaterial { get => m_Material; set => m_Material = value; }
    }

    public class Material : Object
    {
        [SerializeField] private Color m_Color = Color.white;
        internal Renderer dueño;

        public Material() { }

        public Material(Material source)
        {
            m_Color = source.m_Color;
            name = source.name + " (Instance)";
        }

        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Camera : Behaviour
    {
        // There is no geometry: the ray only stands for "where the player points".
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(pos, Vector3.forward);
    }

    public class Animator : Behaviour { }

    public class StateMachineBehaviour : ScriptableObject { }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        [SerializeField] private string m_Text = "";

        public TextAsset() { }
        public TextAsset(string text) { m_Text = text; }

        public string text => m_Text;
    }
}
