/*
 * Create instruction that gives the robot's ControladorObjetos, the Crear instruction kind and the
 * recipe to the movement controller's creation coroutine, then waits until that coroutine
 * finishes.
 */
using System.Collections;
using UnityEngine;

public class InstruccionCrear : IInteractuarConMaterial
{
    public IEnumerator Ejecutar(ControladorRobots robot, ControladorCasilla casilla, Recetas receta)
    {
        Debug.Log("En CREAR");
        ControladorObjetos cObjetosRobot = robot.GetComponent<ControladorObjetos>();
        yield return robot.cMovimiento.CrearObjetoCorrutina(cObjetosRobot, ControladorMovimiento.Instruccion.Crear, receta);
    }
}
