// Stands in for Unity: UnityEvent, UnityEvent<T0> and UnityAction, with the inspector's
// (persistent) listeners kept apart from the ones added in code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Object = UnityEngine.Object;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        private sealed class Persistente
        {
            public Object objetivo;
            public string metodo;
            public object argumento;
        }

        private List<Persistente> m_Persistentes = new List<Persistente>();

        // The inspector's listener: target's public method methodName, with one constant argument
        // when given, else with the event's own argument if the method takes one.
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            var p = new Persistente { objetivo = target, metodo = methodName, argumento = argument };
            if (target is null || Resolver(p, ArgumentoDinamico(), out _) is null)
                throw new ArgumentException($"No public method {methodName} fits this event on {target}.");
            m_Persistentes.Add(p);
        }

        public int GetPersistentEventCount() => m_Persistentes.Count;
        public Object GetPersistentTarget(int index) => m_Persistentes[index].objetivo;
        public string GetPersistentMethodName(int index) => m_Persistentes[index].metodo;

        // Leaves the persistent listeners.
        public abstract void RemoveAllListeners();

        protected virtual Type ArgumentoDinamico() => null;

        protected void InvocarPersistentes(object[] dinamicos)
        {
            foreach (var p in m_Persistentes.ToArray())
            {
                if (!p.objetivo) continue;
                MethodInfo mi = Resolver(p, ArgumentoDinamico(), out bool usaDinamico);
                object[] args = p.argumento != null ? new[] { p.argumento } : usaDinamico ? dinamicos : null;
                try { mi.Invoke(p.objetivo, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        private static MethodInfo Resolver(Persistente p, Type dinamico, out bool usaDinamico)
        {
            usaDinamico = false;
            var candidatos = p.objetivo.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == p.metodo).ToList();
            if (p.argumento != null)
                return candidatos.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(p.argumento));
            MethodInfo sinArgs = candidatos.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (sinArgs != null || dinamico == null) return sinArgs;
            usaDinamico = true;
            return candidatos.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(dinamico));
        }

        // The copy Instantiate makes: persistent listeners only, their targets passed through remap.
        internal UnityEventBase Copiar(Func<Object, Object> remap)
        {
            var copia = (UnityEventBase)Serializador.Nuevo(GetType());
            foreach (var p in m_Persistentes)
                copia.m_Persistentes.Add(new Persistente { objetivo = remap(p.objetivo), metodo = p.metodo, argumento = p.argumento });
            return copia;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_Llamadas = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_Llamadas.Add(call);
        /// <summary>
        /// List.Remove takes out only the first equal delegate in this stub, while Unity's
        /// RemoveListener drops every runtime listener with the same target and method.
        /// </summary>
        public void RemoveListener(UnityAction call) => m_Llamadas.Remove(call);
        public override void RemoveAllListeners() => m_Llamadas.Clear();

        public void Invoke()
        {
            InvocarPersistentes(null);
            foreach (var l in m_Llamadas.ToArray()) l();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> m_Llamadas = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => m_Llamadas.Add(call);
        /// <summary>
        /// As in the non-generic event, only the first equal delegate is removed here, not every
        /// match as in Unity.
        /// </summary>
        public void RemoveListener(UnityAction<T0> call) => m_Llamadas.Remove(call);
        public override void RemoveAllListeners() => m_Llamadas.Clear();
        protected override Type ArgumentoDinamico() => typeof(T0);

        public void Invoke(T0 arg0)
        {
            InvocarPersistentes(new object[] { arg0 });
            foreach (var l in m_Llamadas.ToArray()) l(arg0);
        }
    }
}
