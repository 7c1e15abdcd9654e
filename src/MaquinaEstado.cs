/*
 * Drives a robot through IEstado objects: Start installs an idle state, Update forwards each frame
 * to the current state, and CambiarEstado switches states. It also stores the direction, board and
 * piece a move needs. States can start coroutines through IniciarCorrutina on this MonoBehaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaquinaEstado : MonoBehaviour
{
    public IEstado estadoActual;
    public List<EstadoRobot> estadoRobots;

    public bool bAux = false;
    // Lo que EstadoMover mueve: la direccion, el tablero y la pieza
    public ControladorMovimiento.DireccionMovimiento direccion;
    public ControladorTablero controladorTablero;
    public ControladorObjetos objetoActual;

    void Start()
    {
        CambiarEstado(new EstadoIdle());
        print("Este es el estado actual: " + estadoActual?.ToString());
    }

    public void CambiarEstado(IEstado nuevoEstado)
    {
        // The ?. lets the first call from Start run with no prior state; the old state always
        // exits before the new one enters.
        estadoActual?.SalirEstado(this);
        estadoActual = nuevoEstado;
        estadoActual.EntrarEstado(this);
    }

    void Update()
    {
        estadoActual?.ActualizarEstado(this);
    }

    public void IniciarMovimiento(ControladorMovimiento.DireccionMovimiento direccion, ControladorTablero tablero, ControladorObjetos objeto)
    {
        this.direccion = direccion;
        controladorTablero = tablero;
        objetoActual = objeto;
        CambiarEstado(new EstadoMover());
    }

    /// <summary>
    /// Returns true only on the first call while bAux is false, then sets bAux, so later calls
    /// return false.
    /// </summary>
    public bool TieneInstruccionesPendientes()
    {
       if(!bAux)
        {
            bAux = true;
            return true;
        }
        return false;
    }

    public void IniciarCorrutina(IEnumerator corrutina)
    {
        StartCoroutine(corrutina);
    }

    /// <summary>
    /// Always reports Mover, so EstadoIdle's single pending instruction leads to EstadoMover.
    /// </summary>
    public EstadoRobot ObtenerProximaInstruccion()
    {
        return EstadoRobot.Mover;
    }

    public void DetenerAnimaciones()
    {
    }
}
