using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel con el inventario de la mesa que se cliqueo: un espacio (ControladorVariables hijo) por
/// tipo de material, como el inventario del robot.
/// </summary>
public class ControladorInventarioObjetosMesa : MonoBehaviour
{
    /// <summary>
    /// Llena los espacios en el orden de ListaMateriales; los que sobran muestran el material de
    /// interrogacion con cantidad cero.
    /// </summary>
    public void AsignarObjetosInventario(ControladorInventario inventario)
    {
        ControladorVariables[] espacios = GetComponentsInChildren<ControladorVariables>();
        List<Materiales> lListaMat = inventario.ListaMateriales();
        for (int i = 0; i < espacios.Length; i++)
        {
            if (i < lListaMat.Count)
            {
                espacios[i].materialObjeto = lListaMat[i];
                espacios[i].AsignarVariables(inventario.ContarMaterial(lListaMat[i].objeto));
            }
            else
            {
                espacios[i].materialObjeto = espacios[i].materialObjetoInterrogacion;
                espacios[i].AsignarVariables(0);
            }
        }
    }
}
