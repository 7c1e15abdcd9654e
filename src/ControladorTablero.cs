/*
 * Models the board as lines of cells, where each cell's gContenido is the object standing on it.
 * AsignarObjetoCasilla snaps an object to the cell's gLugar, records its line and cell indices,
 * and returns a DOTween scale-up. If the cell is taken, the occupant is first pushed in a straight
 * line to a free cell, and the new object is placed when that move completes.
 * LimpiarObjetosAsignados empties every cell; ActualizarListas rebuilds objetosAsignados from the
 * cells and moves tracked objects that no cell holds back under objetoPadreOriginal.
 * AsignarIndices writes each cell's position into it.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class ControladorTablero : MonoBehaviour
{
    [SerializeField]
    public List<Linea> llinea;

    public int indiceLineaPers;
    public int indiceCasillaPers;
    public List<GameObject> objetosEnEscena;
    public List<GameObject> objetosAsignados;
    public Transform contenedorObjetos;
    public Transform objetoPadreOriginal;
    /// <summary>
    /// Detaches every cell's content under objetoPadreOriginal. ActualizarListas then finds all
    /// cells empty, so every object in objetosEnEscena is also moved to local (0,0,0) under that
    /// parent when it is set.
    /// </summary>
    public void LimpiarObjetosAsignados()
    {
        foreach (Linea l in  llinea)
        {
            foreach (ControladorCasilla ctrlCasilla in l.lCasillas)
            {
                if (ctrlCasilla.gContenido != null)
                {
                    ctrlCasilla.gContenido.transform.SetParent(objetoPadreOriginal);
                    ctrlCasilla.gContenido = null;
                }
            }
        }
        objetosAsignados.Clear();

        ActualizarListas();
    }
    public void ActualizarListas()
    {
        // Limpiar la lista de objetos asignados
        objetosAsignados.Clear();

        // Recorrer todas las casillas
        foreach (Linea l in llinea)
        {
            foreach (ControladorCasilla ctrlCasilla in l.lCasillas)
            {
                // The Contains check keeps a single entry for an object even if two cells point at
                // it.
                if (ctrlCasilla.gContenido != null && !objetosAsignados.Contains(ctrlCasilla.gContenido))
                {
                    objetosAsignados.Add(ctrlCasilla.gContenido);
                }
            }
        }

        // Buscar objetos que están en la escena pero NO están en la lista
        List<GameObject> objetosParaEliminar = new List<GameObject>();

        // Objects tracked in the scene that no cell holds are returned under objetoPadreOriginal
        // at its local origin; they stay in objetosEnEscena, and objetosParaEliminar is only
        // counted for the log.
        foreach (GameObject objEnEscena in objetosEnEscena)
        {
            if (objEnEscena != null && !objetosAsignados.Contains(objEnEscena))
            {
                objetosParaEliminar.Add(objEnEscena);
                // Mover el objeto a su posición original
                if (objetoPadreOriginal != null)
                {
                    objEnEscena.transform.SetParent(objetoPadreOriginal);
                    objEnEscena.transform.localPosition = Vector3.zero;
                }
            }
        }

        Debug.Log($"Lista actualizada. Objetos asignados: {objetosAsignados.Count}, objetos no asignados: {objetosParaEliminar.Count}");
    }

    public Tween AsignarObjetoCasilla(GameObject objColocar, Vector2 lugarColocar)
    {
        ControladorCasilla ctrlCasillaPadre = llinea[(int)lugarColocar.x].lCasillas[(int)lugarColocar.y];

        // Placing an object on the cell it already occupies counts as free.
        if (ctrlCasillaPadre.gContenido == null || ctrlCasillaPadre.gContenido == objColocar)
        {
            print("Espacio Libre");
            //Animación del objeto que se coloca
            // Un objeto que todavia crece de una colocacion anterior termina de crecer antes de tomar su tamaño
            objColocar.transform.DOKill(true);
            // The scale is read after DOKill(true), so it is the finished size; the object is then
            // shrunk to zero and grown back to that size over 1 second.
            Vector3 escalaOriginal = objColocar.transform.localScale;
            objColocar.transform.localScale = Vector3.zero;

            objColocar.transform.position = ctrlCasillaPadre.gLugar.transform.position;
            // Added on every placement, so an object that is placed again appears more than once
            // in objetosEnEscena.
            objetosEnEscena.Add(objColocar); //El objeto se añade a la lista
            objColocar.GetComponent<ControladorObjetos>().indiceCasilla = (int)lugarColocar.y;
            objColocar.GetComponent<ControladorObjetos>().indiceLinea = (int)lugarColocar.x;
            ctrlCasillaPadre.gContenido = objColocar;
            // OnKill restores the full scale if the tween is killed early, for example by the
            // DOKill at the start of a later placement of the same object.
            return objColocar.transform.DOScale(escalaOriginal, 1f)
                        .OnKill(() =>
                        {
                            objColocar.transform.localScale = escalaOriginal;
                        })
                        ;
            
        }

        else if(ctrlCasillaPadre.gContenido != null)
        {
            print("Ya había un objeto en la casilla");
            //Busca la casilla vecina libre
            GameObject objetoDesplazado = ctrlCasillaPadre.gContenido;
            Vector2? casillaLibre = BuscarCasillaLibre((int)lugarColocar.x, (int)lugarColocar.y);

            if (casillaLibre != null)
            {
                // The cell is emptied before the recursive call, so when the displaced object has
                // finished moving, the OnComplete placement finds it free. Example: placing B on
                // (1,2), held by A, with (2,2) free moves A to (2,2) first and then B to (1,2).
                // The tween returned is A's, so a caller waiting on it does not wait for B.
                ctrlCasillaPadre.gContenido = null;
                return AsignarObjetoCasilla(objetoDesplazado, casillaLibre.Value)
                .OnComplete(()=>AsignarObjetoCasilla(objColocar,lugarColocar));

            }
            Debug.LogWarning("No se encontró una casilla libre.");
        }
        // Reached when the cell is taken and no free cell exists in any direction; nothing is
        // moved.
        return null;
    }
    ///<summary>
    ///Busca en línea recta, desde la casilla indicada, la primera casilla libre.
    ///</summary>
    private Vector2? BuscarCasillaLibre(int lineaActual, int columnaActual)
    {
        // Directions are tried in the order right, left, up, down. Each one is walked a cell at a
        // time until VerificarLimites returns false, stepping over occupied cells, so the result
        // can lie several cells away. Vector2.right adds 1 to the line index and up adds 1 to the
        // cell index: from (0,0), with (1,0) taken and (2,0) free, the result is (2,0).
        ControladorMovimiento cMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        // Derecha, Izquierda, Arriba, Abajo
        Vector2[] direcciones = { Vector2.right, Vector2.left, Vector2.up, Vector2.down };

        foreach (var dir in direcciones)
        {
            int nuevaLinea = lineaActual;
            int nuevaColumna = columnaActual;

            while (true)
            {
                nuevaLinea += (int)dir.x;
                nuevaColumna += (int)dir.y;

                if (cMovimiento.VerificarLimites(nuevaLinea, nuevaColumna)) // Verifica si está dentro del rango
                {
                    if (llinea[nuevaLinea].lCasillas[nuevaColumna].gContenido == null)
                    {
                        return new Vector2(nuevaLinea, nuevaColumna); // Se encontró una casilla vacía
                    }
                    
                }
                else
                {
                    break;
                }
            }
            
        }
        return null;
    }
    public void AsignarIndices()
    {
        print("Llame");
        // Writes i and j into every cell so each cell knows its own line and position; the values
        // follow the current list order.
        for (int i = 0; i < llinea.Count; i++)
        {
            for (int j = 0; j < llinea[i].lCasillas.Count; j++)
            {
                llinea[i].lCasillas[j].indiceLinea = i;
                llinea[i].lCasillas[j].indiceCasilla = j;
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }
}
