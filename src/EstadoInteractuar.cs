/*
 * Robot state that stops animations when entered and hands control back to a fresh EstadoIdle on
 * its first update call.
 */
using UnityEngine;

public class EstadoInteractuar : IEstado
{
    public void EntrarEstado(MaquinaEstado robot)
    {
        Debug.Log("El robot ha entrado en estado Idle.");
        robot.DetenerAnimaciones();
    }

    public void ActualizarEstado(MaquinaEstado robot)
    {
        robot.CambiarEstado(new EstadoIdle());

    }

    public void SalirEstado(MaquinaEstado robot)
    {
        Debug.Log("El robot está saliendo del estado INTERACTUAR.");
    }
}
