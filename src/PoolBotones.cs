/*
 * Keeps a queue of inactive instances for each TipoDeObjeto so they can be reused. Start fills
 * each configured type with cantidadInicial instances under contenedor. ObtenerBoton dequeues and
 * activates an instance, or instantiates a new one from the configured prefab when the queue is
 * empty. DevolverBoton deactivates the instance, reparents it to contenedor and queues it again.
 * The pools exist only after Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolBotones : MonoBehaviour
{
    

    // Configuración de los tipos de pool
    public List<TipoDePool> tiposDePool = new List<TipoDePool>();
    public Transform contenedor;

    // Pools separadas por tipo
    private Dictionary<TipoDeObjeto, Queue<GameObject>> pools = new Dictionary<TipoDeObjeto, Queue<GameObject>>();

    public enum TipoDeObjeto { botonAccion, botonPanelDerechoCondHijo, botonPanelDerechoCondPadre, botonPanelDerechoCondNormal }

        [System.Serializable]
    public class TipoDePool
    {
        public TipoDeObjeto tipo;
        public GameObject prefab;
        /// <summary>
        /// Default count created at Start; each tipo may appear only once in tiposDePool, because a
        /// repeated key makes pools.Add throw in Start.
        /// </summary>
        public int cantidadInicial = 20;
    }

    void Start()
    {
        // Inicializar las pools
        foreach (var tipoDePool in tiposDePool)
        {
            Queue<GameObject> cola = new Queue<GameObject>();

            for (int i = 0; i < tipoDePool.cantidadInicial; i++)
            {
                GameObject obj = CrearObjeto(tipoDePool.prefab);
                obj.SetActive(false);
                cola.Enqueue(obj);
            }

            pools.Add(tipoDePool.tipo, cola);
        }

      

    }

    public GameObject ObtenerBoton(TipoDeObjeto tipo)
    {
        if (!pools.ContainsKey(tipo))
        {
            Debug.LogError($"No existe una pool para el tipo: {tipo}");
            return null;
        }

        Queue<GameObject> cola = pools[tipo];
        if (cola.Count > 0)
        {
            GameObject obj = cola.Dequeue();
            obj.SetActive(true);
            return obj;
        }
        else
        {
            // Si se agotan los objetos, crear nuevos dinámicamente
            GameObject prefab = tiposDePool.Find(t => t.tipo == tipo)?.prefab;
            if (prefab != null)
            {
                return CrearObjeto(prefab);
            }
            else
            {
                Debug.LogError($"No se pudo encontrar el prefab para el tipo: {tipo}");
                return null;
            }
        }
    }

    public void DevolverBoton(TipoDeObjeto tipo, GameObject objeto)
    {
        if (!pools.ContainsKey(tipo))
        {
            Debug.LogError($"No existe una pool para el tipo: {tipo}");
            return;
        }

        objeto.SetActive(false);
        // With worldPositionStays set to false, the button keeps its local position, rotation and
        // scale relative to the new parent.
        objeto.transform.SetParent(contenedor, false);
        pools[tipo].Enqueue(objeto);
    }

    private GameObject CrearObjeto(GameObject prefab)
    {
        return Instantiate(prefab, contenedor);
    }
}
