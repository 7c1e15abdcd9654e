/*
 * Keeps the list of chest objects that the turn controller later empties. New chests are added to
 * that list and placed on the board through the board controller's animated placement, whose tween
 * is returned. It can also take over the reward controller's pending rewards list.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ControladorPalanca : MonoBehaviour
{
    public List<GameObject> cofres;
    public List<Objetivo.Recompensa> lRecompensa;
    public ControladorTurnos turnos;
    // Start is called before the first frame update
    void Start()
    {
        turnos = FindAnyObjectByType<ControladorTurnos>();
    }

    public void EliminarCofre(GameObject cofreEliminar)
    {
        cofres.Remove(cofreEliminar);
    }

    public Tween AgregarCofre(GameObject cofreAgregar, Vector2 lugarColocar)
    {
        cofres.Add(cofreAgregar);
        // Returns the board's placement tween, which is null when the target cell and every
        // straight-line alternative are occupied.
        return FindAnyObjectByType<ControladorTablero>().AsignarObjetoCasilla(cofreAgregar,lugarColocar);
    }

    public void ObtenerRecompensasPendientes()
    {
        ControladorRecompensa cRecompensa = FindAnyObjectByType<ControladorRecompensa>();
        lRecompensa = cRecompensa.lRecompensasPendientes;
    }

    public void AgregarObjeto(int i)
    {
        GameObject itemSpawn = cofres[i];
    }
}
