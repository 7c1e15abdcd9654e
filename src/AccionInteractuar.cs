using System.Collections;
using UnityEngine;

/// <summary>
/// Accion que interactua con la casilla de enfrente: tomar, dejar, talar, minar, pulsar o crear
/// (con su receta).
/// </summary>
[CreateAssetMenu(fileName = "AccionInteractuar", menuName = "Acciones/Accion Interactuar")]
public class AccionInteractuar : AccionBase
{
    public ControladorMovimiento.Instruccion instruccion;
    public Recetas receta;

    public override IEnumerator Ejecutar(ControladorRobots robot)
    {
        Debug.Log("En ejecutarInteractuar: " + sAccion + ". El ROBOT: " + robot.name);
        controladorMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        // Crear sin receta no tiene nada que crear (ej: un Crear agregado dentro de un if)
        if (instruccion == ControladorMovimiento.Instruccion.Crear && receta == null)
        {
            Debug.Log("Crear sin receta, no se hace nada");
            yield break;
        }
        yield return controladorMovimiento.InteractuarPersonajeCorrutina(robot.GetComponent<ControladorObjetos>(), instruccion, receta);
        yield return null;
    }

    public override AccionBase Clonar()
    {
        AccionInteractuar clon = (AccionInteractuar)base.Clonar();
        clon.instruccion = instruccion;
        clon.receta = receta;
        return clon;
    }
}
