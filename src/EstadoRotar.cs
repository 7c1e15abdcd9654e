/*
 * Robot state that stops the robot's animations on entry and returns to EstadoIdle on its first
 * update.
 */
using UnityEngine;

public class EstadoRotar : IEstado
{
    public void EntrarEstado(MaquinaEstado robot){
        robot.DetenerAnimaciones();
    }

    public void ActualizarEstado(MaquinaEstado robot)
    {
        robot.CambiarEstado(new EstadoIdle());
    }

    public void SalirEstado(MaquinaEstado robot)
    {
        Debug.Log("El robot está saliendo del estado Idle.");
    }

    
}
