/*
 * Asset-menu action that turns a robot through ControladorMovimiento's rotation coroutine. The
 * direction is taken from the inherited accion value, and Clonar carries the direction onto the
 * clone.
 */
using System.Collections;
using UnityEngine;

[CreateAssetMenu(fileName = "AccionRotar", menuName = "Acciones/Accion Rotar")]
public class AccionRotar : AccionBase
{
    public ControladorMovimiento.DireccionMovimiento direccion;
    public override IEnumerator Ejecutar(ControladorRobots robot)
    {
     Debug.Log("En ejecutarRotar: " + sAccion + ". El ROBOT: " + robot.name );
      controladorMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        // For RotarIzq and RotarDer, accion overwrites the serialized direccion, and that change
        // stays on this object. Any other accion keeps whatever direccion already holds.
        if (accion == Acciones.RotarIzq)
        {
            direccion = ControladorMovimiento.DireccionMovimiento.RotIzq;
        }
        
        if (accion == Acciones.RotarDer)
        {
            direccion = ControladorMovimiento.DireccionMovimiento.RotDer;
        }
        yield return controladorMovimiento.RotarPersonajeCorrutina(robot.GetComponent<ControladorObjetos>(), direccion);

        yield return null;
    }
    public override AccionBase Clonar()
    {
        AccionRotar clon = (AccionRotar)base.Clonar();
        // This copies the current direccion, which a previous Ejecutar may already have
        // overwritten.
        clon.direccion = direccion;
        return clon;
    }
}
