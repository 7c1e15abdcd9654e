/*
 * Handles a robot moving onto a tile that holds a material. It checks whether the material would
 * be a new kind for a full inventory, walks the robot to the tile and then hands the pickup to the
 * robot's RecogerMaterialPiso.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccionMaterial : IAccionTipoObjeto
{
    public IEnumerator Ejecutar(ControladorObjetos objeto, ControladorRobots robot, ControladorCasilla casillaActual, ControladorCasilla casillaDestino)
    {
        Debug.Log("Se movió a un objeto Material");

        var listaMateriales = robot.cInventario.ListaMateriales();
        // This is true only when the material is a new kind and the kind count has already reached
        // iCantTiposVariables. For example, with a limit of 3 and three kinds held, a fourth kind
        // only logs, and the walk and pickup below still run.
        if (listaMateriales.IndexOf(objeto.materiales) == -1 && listaMateriales.Count >= robot.iCantTiposVariables)
        {
            Debug.Log("No habia ese objeto es la lista y inventario lleno");
        }
        yield return robot.MoverPersonajeTransform(casillaDestino.gLugar.transform);
        ControladorInventario cInventarioRobot = robot.GetComponent<ControladorInventario>();
        robot.RecogerMaterialPiso(robot, casillaDestino, objeto, cInventarioRobot);
        yield return null;
    }
}
