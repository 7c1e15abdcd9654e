// Stands in for Unity: the serializer's part in Instantiate (copying serialized fields, remapping
// references inside the copied hierarchy) and the defaults it leaves on new components and assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate on a GameObject first copies its whole child hierarchy, mapping each original
    /// GameObject and Transform to its copy. It then creates every component before copying any
    /// field, so references into the copied hierarchy are redirected to the copies, while
    /// references to anything else stay as they were. Field copying covers only the fields Campos
    /// picks, and it makes deep copies of arrays, lists and [Serializable] classes down to ten
    /// levels; anything deeper becomes null. Defaults then turns null strings, collections, events
    /// and serializable class fields into empty or new instances.
    /// </summary>
    internal static class Serializador
    {
        private const int Profundidad = 10;
        private static readonly Dictionary<Type, List<FieldInfo>> campos = new Dictionary<Type, List<FieldInfo>>();

        internal static object Nuevo(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);

        internal static Object Clonar(Object original, Transform padre)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var mapa = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject go) return ClonarJerarquia(go, padre, mapa);
            if (original is Component comp)
            {
                ClonarJerarquia(comp.gameObject, padre, mapa);
                return mapa[comp];
            }
            var copia = (Object)Nuevo(original.GetType());
            mapa[original] = copia;
            CopiarCampos(original, copia, original.GetType(), mapa, 0);
            copia.name = original.name + "(Clone)";
            Defaults(copia, copia.GetType(), 0);
            return copia;
        }

        private static GameObject ClonarJerarquia(GameObject raiz, Transform padre, Dictionary<Object, Object> mapa)
        {
            var pares = new List<(GameObject original, GameObject copia)>();
            GameObject copia = CopiarObjeto(raiz, null, mapa, pares);
            copia.name = raiz.name + "(Clone)";
            copia.transform.localPosition = raiz.transform.position;
            foreach (var (o, c) in pares)
                foreach (var comp in o.componentes)
                {
                    if (comp is Transform) continue;
                    var nuevo = (Component)Nuevo(comp.GetType());
                    c.Adjuntar(nuevo);
                    mapa[comp] = nuevo;
                }
            foreach (var (o, _) in pares)
                foreach (var comp in o.componentes)
                {
                    if (comp is Transform) continue;
                    CopiarCampos(comp, mapa[comp], comp.GetType(), mapa, 0);
                    Defaults(mapa[comp], comp.GetType(), 0);
                }
            if (padre is not null) copia.transform.SetParent(padre, false);
            return copia;
        }

        private static GameObject CopiarObjeto(GameObject o, Transform padre, Dictionary<Object, Object> mapa, List<(GameObject, GameObject)> pares)
        {
            var c = new GameObject(o.name) { tag = o.tag };
            c.m_Activo = o.m_Activo;
            Transform t = c.transform, ot = o.transform;
            t.m_Local = ot.m_Local;
            t.m_Rotacion = ot.m_Rotacion;
            t.m_Escala = ot.m_Escala;
            if (padre is not null) t.SetParent(padre, false);
            mapa[o] = c;
            mapa[ot] = t;
            pares.Add((o, c));
            foreach (var h in ot.hijos) CopiarObjeto(h.gameObject, t, mapa, pares);
            return c;
        }

        private static void CopiarCampos(object origen, object destino, Type tipo, Dictionary<Object, Object> mapa, int nivel)
        {
            foreach (var f in Campos(tipo))
                f.SetValue(destino, Copiar(f.GetValue(origen), f.FieldType, mapa, nivel));
        }

        private static object Copiar(object v, Type tipo, Dictionary<Object, Object> mapa, int nivel)
        {
            if (v is null) return null;
            if (v is Object o) return mapa.TryGetValue(o, out var c) ? c : o;
            if (v is UnityEventBase e) return e.Copiar(x => x is not null && mapa.TryGetValue(x, out var y) ? y : x);
            if (v is string || tipo.IsValueType) return v;
            if (nivel >= Profundidad) return null;
            if (tipo.IsArray)
            {
                Type el = tipo.GetElementType();
                var a = (Array)v;
                var r = Array.CreateInstance(el, a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copiar(a.GetValue(i), el, mapa, nivel + 1), i);
                return r;
            }
            if (EsLista(tipo))
            {
                Type el = tipo.GetGenericArguments()[0];
                var r = (IList)Activator.CreateInstance(tipo);
                foreach (var x in (IList)v) r.Add(Copiar(x, el, mapa, nivel + 1));
                return r;
            }
            object n = Nuevo(tipo);
            CopiarCampos(v, n, tipo, mapa, nivel + 1);
            return n;
        }

        // Null strings, lists, arrays, events and [Serializable] class instances become empty or new.
        internal static void Defaults(object obj, Type tipo, int nivel)
        {
            foreach (var f in Campos(tipo))
            {
                Type t = f.FieldType;
                object v = f.GetValue(obj);
                if (v is null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (EsLista(t) || typeof(UnityEventBase).IsAssignableFrom(t) || ClaseSerializable(t)) v = Nuevo(t);
                    else continue;
                    f.SetValue(obj, v);
                }
                if (nivel >= Profundidad) continue;
                if (ClaseSerializable(t)) Defaults(v, t, nivel + 1);
                else if (v is IList lista && (t.IsArray || EsLista(t)))
                {
                    Type el = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    if (!ClaseSerializable(el)) continue;
                    for (int i = 0; i < lista.Count; i++)
                    {
                        lista[i] ??= Nuevo(el);
                        Defaults(lista[i], el, nivel + 1);
                    }
                }
            }
        }

        // Public fields and [SerializeField] ones, of a type Unity serializes.
        private static List<FieldInfo> Campos(Type tipo)
        {
            if (campos.TryGetValue(tipo, out var lista)) return lista;
            lista = new List<FieldInfo>();
            for (var t = tipo; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (Serializable(f.FieldType)) lista.Add(f);
                }
            return campos[tipo] = lista;
        }

        private static bool EsLista(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        private static bool DeSistema(Type t) => t.Namespace != null && t.Namespace.StartsWith("System");

        private static bool ClaseSerializable(Type t) =>
            t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && !typeof(UnityEventBase).IsAssignableFrom(t) && !DeSistema(t);

        private static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Elemento(t.GetElementType());
            if (EsLista(t)) return Elemento(t.GetGenericArguments()[0]);
            if (t.IsValueType) return !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !DeSistema(t);
            return ClaseSerializable(t);
        }

        private static bool Elemento(Type t) => !t.IsArray && !EsLista(t) && Serializable(t);
    }
}
