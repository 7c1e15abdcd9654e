using UnityEngine;

public class EstadoIdle : IEstado
{
    public void EntrarEstado(MaquinaEstado robot)
    {
        Debug.Log("El robot ha entrado en estado Idle.");
        robot.DetenerAnimaciones();
    }

    /// <summary>
    /// Checked every frame; because TieneInstruccionesPendientes is true only once, this changes
    /// state once.
    /// </summary>
    public void ActualizarEstado(MaquinaEstado robot)
    {
        // Lógica para determinar la próxima instrucción o estado
        if (robot.TieneInstruccionesPendientes())
        {
            IEstado siguienteEstado = DeterminarSiguienteEstado(robot.ObtenerProximaInstruccion());
            robot.CambiarEstado(siguienteEstado);
        }
    }

    public void SalirEstado(MaquinaEstado robot)
    {
        Debug.Log("El robot está saliendo del estado Idle.");
    }

    private IEstado DeterminarSiguienteEstado(EstadoRobot instruccion)
    {
        // Implementación de la lógica para decidir el estado basado en la instrucción.
        switch (instruccion)
        {
            case EstadoRobot.Mover:
                return new EstadoMover();
            case EstadoRobot.Interactuar:
                return new EstadoInteractuar();
            case EstadoRobot.CrearObjeto:
                 return new EstadoCrearObjeto();
            // Any unhandled EstadoRobot value logs an error and stays in Idle.
            default:
                Debug.LogError("Instrucción no reconocida.");
                return new EstadoIdle(); // Volver a Idle si no se reconoce la instrucción.
        }
    }
}
