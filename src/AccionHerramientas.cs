/*
 * Handles a robot moving onto a tile that holds a tool. It waits for the robot to walk there, then
 * parents the tool under the robot's tool anchor, snaps it into place and records it as the
 * robot's tool.
 */
using System.Collections;
using UnityEngine;

public class AccionHerramientas : IAccionTipoObjeto
{
    public IEnumerator Ejecutar(ControladorObjetos objeto, ControladorRobots robot, ControladorCasilla casillaActual, ControladorCasilla casillaDestino)
    {
        Debug.Log("Se movió a una Herramienta");
        yield return robot.MoverPersonajeTransform(casillaDestino.gLugar.transform);
        casillaDestino.gContenido.transform.SetParent(robot.gLugarHerramientas.transform);
        casillaDestino.gContenido.transform.position = robot.gLugarHerramientas.transform.position;
        robot.gHerramienta = casillaDestino.gContenido;
        // The tile now refers to the robot instead of the tool, because the tool moves with the
        // robot.
        casillaDestino.gContenido = robot.gameObject;
        yield return null;
    }
}
