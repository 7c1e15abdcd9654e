using System.Collections.Generic;

/// <summary>
/// Lista de acciones dentro de un if (Si o No) o de un ciclo, con la energia que le queda para
/// agregar mas.
/// </summary>
[System.Serializable]
public class BloqueAcciones
{
    public List<AccionBase> accionesBases = new List<AccionBase>();
    public int iCantEnergiaRestante;

    // Agrega la accion y descuenta su costo de la energia que le queda a la lista
    public void Agregar(AccionBase accion)
    {
        accionesBases.Add(accion);
        iCantEnergiaRestante -= accion.iCantEnergia;
    }
}
