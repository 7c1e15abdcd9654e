using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receta de la mesa de creacion: lo que se necesita y lo que se obtiene.
/// </summary>
[CreateAssetMenu(fileName = "Recetas", menuName = "Objetos/Receta")]
public class Recetas : ScriptableObject
{
    public string nombreReceta;
    // Material que se obtiene al crear
    public Materiales material;
    // Una entrada por cada unidad que se gasta, ej: Leña, Leña = dos leñas
    public List<Materiales.Objetos> lObjetos;
    // Los materiales de lObjetos en el mismo orden, para mostrar sus imagenes
    public List<Materiales> lMateriales;
    public Sprite recetaSprite;
    // Prefab que aparece en la mesa cuando se crea
    public GameObject resultadoPrefab;
}
