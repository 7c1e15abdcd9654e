// Stands in for Unity: Resources (assets registered by the host, text files of the Resources folder
// beside the running assembly).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            foreach (var (ruta, asset) in Host.assets)
                if (ruta == path && asset is T t) return t;
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) return null;
            string carpeta = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(carpeta)) return null;
            string nombre = Path.GetFileName(path);
            foreach (var archivo in Directory.GetFiles(carpeta))
                if (Path.GetFileNameWithoutExtension(archivo) == nombre)
                    return (T)(Object)new TextAsset(File.ReadAllText(archivo)) { name = nombre };
            return null;
        }

        // Every registered asset of type T in that folder or below it, in registration order.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var lista = new List<T>();
            string prefijo = path.TrimEnd('/') + "/";
            foreach (var (ruta, asset) in Host.assets)
                if ((path == "" || ruta.StartsWith(prefijo)) && asset is T t) lista.Add(t);
            return lista.ToArray();
        }
    }
}
