// Stands in for Unity: the player's loop (Host: frames, pointer and click, assets), Time, Debug,
// Input, Physics, Ray, RaycastHit and Gizmos.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameStep = 0.05f;

        // Frames played since the last Reset.
        public static int Frame { get; private set; }

        // True silences Debug.Log, LogWarning and LogError (exceptions are still written).
        public static bool Quiet;

        // Exceptions thrown by Start, Update, OnMouseDown and coroutines (Unity logs them and goes on).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static readonly List<GameObject> escena = new List<GameObject>();
        internal static readonly List<MonoBehaviour> comportamientos = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> sinStart = new List<MonoBehaviour>();
        internal static readonly List<(string ruta, Object asset)> assets = new List<(string, Object)>();
        private static readonly List<Object> porDestruir = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();
        internal static GameObject puntero;
        internal static bool botonAbajo;
        private static GameObject clicPendiente;
        internal static System.Random azar = new System.Random(1);

        // Every live GameObject of the scene (not the registered prefabs), in creation order.
        public static IEnumerable<GameObject> Objects => escena.FindAll(g => !g.m_Destroyed);

        // One frame: pending Start calls, the pending click's OnMouseDown, Update, coroutines, Destroy.
        public static void PlayFrame()
        {
            Frame++;
            foreach (var b in sinStart.ToArray())
            {
                if (b.m_Destroyed || !b.isActiveAndEnabled || !sinStart.Contains(b)) continue;
                sinStart.Remove(b);
                b.m_Iniciado = true;
                Llamar(b, "Start");
            }
            if (clicPendiente is not null)
            {
                var go = clicPendiente;
                clicPendiente = null;
                if (go && go.activeInHierarchy && go.GetComponent<Collider>() != null)
                    foreach (var c in go.componentes.ToArray())
                        if (c is MonoBehaviour b && b.enabled) Llamar(b, "OnMouseDown");
            }
            foreach (var b in comportamientos.ToArray())
                if (b.m_Iniciado && !b.m_Destroyed && b.isActiveAndEnabled) Llamar(b, "Update");
            Corrutinas.Reanudar();
            while (porDestruir.Count > 0)
            {
                var lista = porDestruir.ToArray();
                porDestruir.Clear();
                foreach (var o in lista) DestruirYa(o);
            }
            botonAbajo = false;
        }

        // The pointer goes onto go and clicks: during the frame played here Input.GetMouseButtonDown(0)
        // is true, Physics.Raycast reports go (if it has a Collider) and go's OnMouseDown runs.
        public static void Click(GameObject go)
        {
            puntero = go;
            botonAbajo = true;
            clicPendiente = go;
            PlayFrame();
        }

        // As the asset database would hold it under a Resources folder, e.g. "Materiales/Leña".
        // A GameObject registered here becomes a prefab: out of the scene, its scripts don't run,
        // and Instantiate makes scene copies of it.
        public static void RegisterAsset(string path, Object asset)
        {
            if (string.IsNullOrEmpty(asset.name)) asset.name = path.Substring(path.LastIndexOf('/') + 1);
            assets.Add((path, asset));
            if (asset is GameObject go) HacerPrefab(go);
        }

        public static void Reset()
        {
            foreach (var go in escena)
            {
                go.m_Destroyed = true;
                foreach (var c in go.componentes) c.m_Destroyed = true;
            }
            escena.Clear();
            comportamientos.Clear();
            sinStart.Clear();
            assets.Clear();
            porDestruir.Clear();
            Corrutinas.Olvidar();
            puntero = clicPendiente = null;
            botonAbajo = false;
            Frame = 0;
            azar = new System.Random(1);
            Exceptions.Clear();
        }

        private static void HacerPrefab(GameObject go)
        {
            go.m_Asset = true;
            escena.Remove(go);
            foreach (var c in go.componentes)
            {
                if (c is not MonoBehaviour b) continue;
                comportamientos.Remove(b);
                sinStart.Remove(b);
                Corrutinas.DetenerTodas(b);
            }
            foreach (var h in go.transform.hijos) HacerPrefab(h.gameObject);
        }

        internal static void DestruirAlFinal(Object o)
        {
            if (o) porDestruir.Add(o);
        }

        private static void DestruirYa(Object o)
        {
            if (o.m_Destroyed) return;
            if (o is GameObject go)
            {
                foreach (var h in go.transform.hijos.ToArray()) DestruirYa(h.gameObject);
                foreach (var c in go.componentes) MarcarDestruido(c);
                go.m_Destroyed = true;
                go.transform.QuitarDelPadre();
                escena.Remove(go);
            }
            else if (o is Component c && c is not Transform)
            {
                MarcarDestruido(c);
                c.gameObject.componentes.Remove(c);
            }
            else o.m_Destroyed = true;
        }

        private static void MarcarDestruido(Component c)
        {
            c.m_Destroyed = true;
            if (c is not MonoBehaviour b) return;
            comportamientos.Remove(b);
            sinStart.Remove(b);
            Corrutinas.DetenerTodas(b);
        }

        private static void Llamar(MonoBehaviour b, string mensaje)
        {
            MethodInfo mi = Metodo(b.GetType(), mensaje);
            if (mi is null) return;
            try { mi.Invoke(b, null); }
            catch (TargetInvocationException e) { Excepcion(e.InnerException); }
        }

        private static MethodInfo Metodo(Type tipo, string nombre)
        {
            if (metodos.TryGetValue((tipo, nombre), out var mi)) return mi;
            for (var t = tipo; mi is null && t != typeof(MonoBehaviour); t = t.BaseType)
                mi = t.GetMethod(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return metodos[(tipo, nombre)] = mi;
        }

        internal static void Excepcion(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
    }

    public static class Time
    {
        public static float deltaTime => Host.FrameStep;
    }

    public static class Debug
    {
        public static void Log(object message) => Escribir("", message);
        public static void LogWarning(object message) => Escribir("Warning: ", message);
        public static void LogError(object message) => Escribir("Error: ", message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);

        private static void Escribir(string prefijo, object message)
        {
            if (!Host.Quiet) Console.Error.WriteLine(prefijo + (message ?? "Null"));
        }
    }

    public static class Input
    {
        // Symbolic: it only stands for "where the player points" (Host.Click).
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.botonAbajo;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics
    {
        // Hits the object the player points at when it is active and has a Collider.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            GameObject go = Host.puntero;
            if (!go || !go.activeInHierarchy) return false;
            Collider col = go.GetComponent<Collider>();
            if (col is null) return false;
            hitInfo.collider = col;
            return true;
        }
    }

    // Draws nothing.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
