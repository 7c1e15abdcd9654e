using UnityEngine;

/// <summary>
/// Asset que describe un tipo de objeto del tablero: materiales, herramientas, mesas, cofres,
/// robots, arboles y menas, la palanca y el punto de entrega.
/// </summary>
[CreateAssetMenu(fileName = "Materiales", menuName = "Objetos/Material")]
public class Materiales : ScriptableObject
{
    // Que material es; las recetas, el inventario y los objetivos cuentan por este valor
    public enum Objetos
    {
        Leña,
        Roca,
        Metal,
        Tablon,
        Losa,
        Hacha,
        Pico
    }

    // Que clase de objeto es; decide como reaccionan mover, tomar, dejar y crear
    public enum Tipos
    {
        Herramientas,
        Material,
        Mesas,
        Rotobs,
        Cintas,
        Entrega,
        Cofre,
        Recolectables, // Arboles y menas, se talan o se minan
        Palanca
    }

    public Objetos objeto;
    public Tipos tipos;
    // 1 para los robots, los unicos que pueden rotar
    public int tipo;
    public string nombreObjeto;
    public Sprite materialSprite;
    // Prefab que se genera cuando el material sale como recompensa
    public GameObject materialPrefab;
    // Velocidad de movimiento sobre el tablero
    public float velocidad;
    // Vida inicial de los arboles y menas
    public int vida;
}
