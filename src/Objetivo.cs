using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Objetivo de una etapa: los materiales que hay que entregar, el dialogo que sigue y las
/// recompensas que se dan al cumplirlo.
/// </summary>
[CreateAssetMenu(fileName = "Objetivo", menuName = "Objetos/Objetivo")]
public class Objetivo : ScriptableObject
{
    [System.Serializable]
    public class MaterialNecesario
    {
        public Materiales material;
        public int cantidadRequerida;
    }

    [System.Serializable]
    public class Recompensa
    {
        public Materiales material;
        public int cantidadDada;
    }

    public List<MaterialNecesario> materialesNecesarios;
    // Dialogo que se muestra cuando este objetivo pasa a ser el actual
    public int indiceDialogo;
    public List<Recompensa> lRecompensas;
}
