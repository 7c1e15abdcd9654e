/*
 * Moves the robot's current object one cell on the board grid. On entry the state copies the
 * direction, board and object from MaquinaEstado and starts MoverPersonajeCorrutina through the
 * robot; ActualizarEstado is empty, so all the work happens in that coroutine. The coroutine can
 * reject the move, or it walks the object to the target cell's gLugar. Only after the object
 * arrives does it move gContenido between the cells and update the object's indices. Each path
 * through the coroutine ends by switching the robot to EstadoIdle.
 */
using System.Collections;
using UnityEngine;

public class EstadoMover : IEstado
{
    /// <summary>
    /// These three fields are copied from the robot in EntrarEstado, so the move uses the values
    /// present at entry.
    /// </summary>
    ControladorMovimiento.DireccionMovimiento direccion;
    ControladorTablero controladorTablero;
    ControladorObjetos objetoActual;
    public void EntrarEstado(MaquinaEstado robot)
    {
        Debug.Log("El robot ha entrado en el estado Mover.");
        direccion = robot.direccion;
        controladorTablero = robot.controladorTablero;
        objetoActual = robot.objetoActual;

        // Calcular nuevos índices basados en la dirección
        robot.IniciarCorrutina(MoverPersonajeCorrutina(robot));
    }

    public void ActualizarEstado(MaquinaEstado robot)
    {
    }

    public void SalirEstado(MaquinaEstado robot)
    {
        Debug.Log("El robot está saliendo del estado Mover.");
    }

    private IEnumerator MoverPersonajeCorrutina(MaquinaEstado robot)
    {
        if (!ComprobarObjeto(objetoActual))
        {
            Debug.LogWarning($"El objeto no es válido para mover.");
            robot.CambiarEstado(new EstadoIdle());
            yield break;
        }

        int nuevoIndiceLinea = objetoActual.indiceLinea;
        int nuevoIndiceCasilla = objetoActual.indiceCasilla;

        // Izquierda and Derecha change the line index, and Arriba and Abajo change the cell index;
        // any other value leaves both indices unchanged.
        switch (direccion)
        {
            case ControladorMovimiento.DireccionMovimiento.Izquierda:
                nuevoIndiceLinea -= 1;
                break;
            case ControladorMovimiento.DireccionMovimiento.Derecha:
                nuevoIndiceLinea += 1;
                break;
            case ControladorMovimiento.DireccionMovimiento.Arriba:
                nuevoIndiceCasilla += 1;
                break;
            case ControladorMovimiento.DireccionMovimiento.Abajo:
                nuevoIndiceCasilla -= 1;
                break;
        }

        // Validar que los nuevos índices sean válidos
        if (nuevoIndiceLinea < 0 || nuevoIndiceLinea >= controladorTablero.llinea.Count ||
            nuevoIndiceCasilla < 0 || nuevoIndiceCasilla >= controladorTablero.llinea[nuevoIndiceLinea].lCasillas.Count)
        {
            Debug.LogWarning($"Movimiento fuera de los límites.");
            robot.CambiarEstado(new EstadoIdle());
            yield break;
        }

        ControladorCasilla cAnterior = controladorTablero.llinea[objetoActual.indiceLinea].lCasillas[objetoActual.indiceCasilla];
        ControladorCasilla cPosterior = controladorTablero.llinea[nuevoIndiceLinea].lCasillas[nuevoIndiceCasilla];

        // Verificar si la casilla destino está ocupada
        if (cPosterior.gContenido != null)
        {
            Debug.Log("La casilla destino está ocupada.");
            robot.CambiarEstado(new EstadoIdle());
            yield break;
        }

        // The cells are updated only after the walk finishes, so while it runs the object is still
        // recorded in its old cell.
        yield return MoverPersonajeTransform(objetoActual.gameObject, cPosterior.gLugar.transform);

        // Actualizar el contenido de las casillas
        cPosterior.gContenido = cAnterior.gContenido;
        cAnterior.gContenido = null;

        // Actualizar el índice del objeto
        objetoActual.indiceLinea = nuevoIndiceLinea;
        objetoActual.indiceCasilla = nuevoIndiceCasilla;
        robot.CambiarEstado(new EstadoIdle());
    }

    private bool ComprobarObjeto(ControladorObjetos obj)
    {
        
        if (obj.materiales.tipos == Materiales.Tipos.Rotobs)
        {
            return false;
        }

        return true;
    }

    private IEnumerator MoverPersonajeTransform(GameObject objMover, Transform posicionFinal)
    {
        // Speed comes from the object's materials and is scaled by frame time: with velocidad 2
        // and a 0.02 s frame, each step covers 0.04 units, so a 1-unit move takes 23 frames to get
        // within the 0.1 stop distance.
        float velocidad = objMover.GetComponent<ControladorObjetos>().materiales.velocidad;
        while (Vector3.Distance(objMover.transform.position, posicionFinal.position) > 0.1f)
        {
            objMover.transform.position = Vector3.MoveTowards( objMover.transform.position, posicionFinal.position, velocidad * Time.deltaTime);
            yield return null;
        }
    }

    
}
