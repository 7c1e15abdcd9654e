/*
 * Asset-menu action that moves a robot in the serialized direction. It hands the move to the
 * scene's ControladorMovimiento coroutine and waits for it. Clonar copies the direction onto the
 * base clone.
 */
using System.Collections;
using UnityEngine;


[CreateAssetMenu(fileName = "AccionMover", menuName = "Acciones/Accion Mover")]
public class AccionMover : AccionBase
{
    public ControladorMovimiento.DireccionMovimiento direccion;
    public override IEnumerator Ejecutar(ControladorRobots robot)
    {
        Debug.Log("En ejecutarMover: " + sAccion + ". El ROBOT: " + robot.name );
        // Both controllers are looked up on every run, so the asset holds no scene references
        // between runs.
        controladorTablero = FindAnyObjectByType<ControladorTablero>();
        controladorMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        yield return controladorMovimiento.MoverPersonajeCorrutina(direccion, robot.GetComponent<ControladorObjetos>());
        Debug.Log("Termino de moverse");
        yield return null;
    }
    public override AccionBase Clonar()
    {
        // The cast needs base.Clonar to return an AccionMover instance; any other type would throw
        // here.
        AccionMover clon = (AccionMover)base.Clonar();
        clon.direccion = direccion;
        return clon;
    }
}
