using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Acciones que un robot puede elegir en el panel izquierdo.
/// </summary>
[CreateAssetMenu(fileName = "ListaAcciones", menuName = "Acciones/Lista Acciones")]
public class ListaAcciones : ScriptableObject
{
    public List<AccionBase> accionesPorDefecto;
}
