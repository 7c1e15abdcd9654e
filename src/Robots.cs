using UnityEngine;

/// <summary>
/// Datos de un robot.
/// </summary>
[CreateAssetMenu(fileName = "Robots", menuName = "Objetos/Robot")]
public class Robots : ScriptableObject
{
    // Energia que recibe el robot en cada ejecucion de sus acciones
    public int attack;
}
