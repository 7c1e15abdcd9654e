/*
 * Robot state that stops animations on entry and, on its first update, switches the machine
 * straight back to a new EstadoIdle, logging entry and exit.
 */
using UnityEngine;

public class EstadoCrearObjeto : IEstado
{
    public void EntrarEstado(MaquinaEstado maquinaEstado)
    {
        Debug.Log("El robot ha entrado en estado CrearObjeto.");

        maquinaEstado.DetenerAnimaciones();

    }

    public void ActualizarEstado(MaquinaEstado maquinaEstado)
    {
        maquinaEstado.CambiarEstado(new EstadoIdle());

    }

    public void SalirEstado(MaquinaEstado maquinaEstado)
    {
        Debug.Log("El robot está saliendo del estado CrearObjeto.");
    }
}
