// Stands in for Unity: coroutines (Coroutine, YieldInstruction, CustomYieldInstruction, WaitUntil)
// and the way the player runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour dueño;
        internal IEnumerator raiz;
        internal readonly Stack<IEnumerator> pila = new Stack<IEnumerator>();
        internal CustomYieldInstruction espera;
        internal Coroutine esperando;
        internal int cuadro;
        internal bool terminada;   // stopped or ended
        internal bool acabada;     // ended by itself
        internal readonly List<Coroutine> esperan = new List<Coroutine>();
    }

    // Waits while keepWaiting is true, checked once a frame.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicado;
        public WaitUntil(Func<bool> predicate) { m_Predicado = predicate; }
        public override bool keepWaiting => !m_Predicado();
    }

    internal static class Corrutinas
    {
        internal static readonly List<Coroutine> activas = new List<Coroutine>();

        // The first segment runs at once.
        internal static Coroutine Iniciar(MonoBehaviour m, IEnumerator rutina)
        {
            if (rutina is null) throw new NullReferenceException("routine is null");
            if (!m.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{m.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { dueño = m, raiz = rutina };
            c.pila.Push(rutina);
            activas.Add(c);
            Paso(c);
            return c;
        }

        // Runs the coroutine until it yields something that has to wait.
        private static void Paso(Coroutine c)
        {
            while (!c.terminada)
            {
                IEnumerator e = c.pila.Peek();
                bool sigue;
                try { sigue = e.MoveNext(); }
                catch (Exception ex) { Host.Excepcion(ex); Parar(c); return; }
                if (c.terminada) return;
                if (!sigue)
                {
                    c.pila.Pop();
                    if (c.pila.Count == 0) { Acabar(c); return; }
                    continue;
                }
                switch (e.Current)
                {
                    case CustomYieldInstruction y:
                        bool espera;
                        try { espera = y.keepWaiting; }
                        catch (Exception ex) { Host.Excepcion(ex); Parar(c); return; }
                        if (!espera) continue;
                        c.espera = y;
                        c.cuadro = Host.Frame;
                        return;
                    case IEnumerator anidada:
                        c.pila.Push(anidada);
                        continue;
                    case Coroutine otra:
                        if (otra.acabada) continue;
                        // One that was stopped never wakes its waiters.
                        c.esperando = otra;
                        otra.esperan.Add(c);
                        return;
                    default:
                        // null or anything else: the next frame.
                        c.espera = null;
                        c.cuadro = Host.Frame;
                        return;
                }
            }
        }

        private static void Acabar(Coroutine c)
        {
            c.terminada = c.acabada = true;
            activas.Remove(c);
            foreach (var w in c.esperan.ToArray())
            {
                if (w.terminada) continue;
                w.esperando = null;
                Paso(w);
            }
        }

        private static void Parar(Coroutine c)
        {
            c.terminada = true;
            activas.Remove(c);
        }

        // The frame's coroutine phase.
        internal static void Reanudar()
        {
            foreach (var c in activas.ToArray())
            {
                if (c.terminada) continue;
                if (!c.dueño || !c.dueño.gameObject.activeInHierarchy) { Parar(c); continue; }
                if (c.esperando != null || c.cuadro >= Host.Frame) continue;
                if (c.espera != null)
                {
                    bool espera;
                    try { espera = c.espera.keepWaiting; }
                    catch (Exception ex) { Host.Excepcion(ex); Parar(c); continue; }
                    if (espera) continue;
                    c.espera = null;
                }
                Paso(c);
            }
        }

        internal static void Detener(Coroutine c)
        {
            if (c is not null) Parar(c);
        }

        internal static void Detener(MonoBehaviour m, IEnumerator rutina)
        {
            foreach (var c in activas.ToArray())
                if (ReferenceEquals(c.dueño, m) && ReferenceEquals(c.raiz, rutina)) Parar(c);
        }

        internal static void DetenerTodas(MonoBehaviour m)
        {
            foreach (var c in activas.ToArray())
                if (ReferenceEquals(c.dueño, m)) Parar(c);
        }

        internal static void DetenerInactivas()
        {
            foreach (var c in activas.ToArray())
                if (!c.dueño.gameObject.activeInHierarchy) Parar(c);
        }

        internal static void Olvidar()
        {
            foreach (var c in activas) c.terminada = true;
            activas.Clear();
        }
    }
}
