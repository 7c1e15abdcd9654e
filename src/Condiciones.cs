/*
 * Conditions that test a game object against a value picked by the player, held in the shared
 * bEvaluar, iEvaluar and materialEvaluar fields. Each subclass declares its own TipoCondicion
 * enum, and Evaluar switches on it after reading a controller component from the object.
 * ObtenerTipoEnum, ObtenerTipoCondicion and AsignarTipoCondicion expose that enum as a Type and a
 * boxed object, so callers can list and set the condition kind without knowing the subclass.
 * AsignarTipoCondicion in CondicionRecolectables ignores a value of the wrong enum type, while the
 * other three subclasses throw ArgumentException.
 */
using System;
using Object = UnityEngine.Object;

public abstract class CondicionBase
{
    public UnityEngine.GameObject gSeleccionado;
    public UnityEngine.GameObject gEvaluar;
    /// <summary>
    /// Comparison operands: a subclass's Evaluar reads only the one that matches its current
    /// TipoCondicion.
    /// </summary>
    public Materiales materialEvaluar;
    public int iEvaluar;
    public bool bEvaluar;
    public abstract bool Evaluar(UnityEngine.GameObject objeto);
    /// <summary>
    /// Returns the subclass's own nested enum type, so a caller can enumerate the kinds that
    /// subclass supports.
    /// </summary>
    public abstract Type ObtenerTipoEnum(); // Propiedad para obtener el tipo enum
    /// <summary>
    /// The current kind, boxed; it can be passed back to AsignarTipoCondicion.
    /// </summary>
    public abstract object ObtenerTipoCondicion();
    public abstract void AsignarTipoCondicion(object tipoCondicion);

}

[Serializable]
public class CondicionRecolectables : CondicionBase
{
    public enum TipoCondicion { EstadoActual, VidaMenorQue, VidaMayorQue, VidaIgualQue }
    public TipoCondicion tipoCondicion;
    public int valorRequerido; // Para evaluar alguna comparación
    public Materiales.Objetos materialRequerido;
    public UnityEngine.GameObject casillaEspecifica;
    public float tiempoRequerido;
    public float probabilidadCaida; // Para condiciones como vida o probabilidades

    public override bool Evaluar(UnityEngine.GameObject objeto)
    {
        // Precondition: objeto carries a ControladorRecolectables, because no null check guards
        // the switch below.
        ControladorRecolectables controladorRecolectables = objeto.GetComponent<ControladorRecolectables>();

        switch (tipoCondicion)
        {
            case TipoCondicion.EstadoActual:
                // Se compara con el valor elegido en el desplegable (True o False)
                return controladorRecolectables.bInteractuar == bEvaluar;
            case TipoCondicion.VidaMenorQue:
                // Strict comparisons: with vida 3 and iEvaluar 3, VidaMenorQue and VidaMayorQue
                // are false and VidaIgualQue is true.
                return controladorRecolectables.vida < iEvaluar;
            case TipoCondicion.VidaMayorQue:
                return controladorRecolectables.vida > iEvaluar;
            case TipoCondicion.VidaIgualQue:
                return controladorRecolectables.vida == iEvaluar;
            default:
                return false;
        }
    }
    public override Type ObtenerTipoEnum()
    {
        return typeof(TipoCondicion);
    }

    public override object ObtenerTipoCondicion()
    {
        return tipoCondicion;
    }

    public override void AsignarTipoCondicion(object tipoCondicion)
    {
        // A value of any other type is ignored silently and keeps the previous kind.
        if (tipoCondicion is TipoCondicion)
        {
            this.tipoCondicion = (TipoCondicion)tipoCondicion;
        }
    }
}


[Serializable]
public class CondicionRobot : CondicionBase
{
    public enum TipoCondicion { EnergiaSuficiente, TieneMaterial, InventarioLleno }
    public TipoCondicion tipoCondicion;
    public override bool Evaluar(UnityEngine.GameObject objeto)
    {
        ControladorRobots robotController = objeto.GetComponent<ControladorRobots>();
        switch (tipoCondicion)
        {
            case TipoCondicion.EnergiaSuficiente:
                // Inclusive: 2 energy against iEvaluar 2 passes.
                return robotController.iCantEnergia >= iEvaluar;
            case TipoCondicion.TieneMaterial:
                // Needs materialEvaluar set; it passes when the inventory holds at least one of
                // that material's objeto.
                return robotController.cInventario.ContarMaterial(materialEvaluar.objeto) > 0;
            case TipoCondicion.InventarioLleno:
                // "Full" means the list count has reached iCantTiposVariables. The result is
                // whether that fullness matches bEvaluar: count 3, limit 3 and bEvaluar false give
                // false.
                return (robotController.cInventario.ListaMateriales().Count >= robotController.iCantTiposVariables) == bEvaluar;
            default:
                return false;
        }
    }
    public override Type ObtenerTipoEnum()
    {
        return typeof(TipoCondicion);
    }

    public override object ObtenerTipoCondicion()
    {
        return tipoCondicion;
    }

    public override void AsignarTipoCondicion(object tipoCondicion)
    {
        if (tipoCondicion is TipoCondicion)
        {
            this.tipoCondicion = (TipoCondicion)tipoCondicion;
            
        }
        else
        {
            throw new ArgumentException("Tipo de condición inválido");
        }
    }
}

[Serializable]
public class CondicionCasilla : CondicionBase
{
    public enum TipoCondicion { CasillaLibre, ContieneObjeto }
    public TipoCondicion tipoCondicion;
    public TiposTerreno tipoTerreno;
    
    public override bool Evaluar(UnityEngine.GameObject objeto)
    {
        UnityEngine.Debug.Log("Evaluando condición de Casilla");
        ControladorCasilla controladorCasilla = objeto.GetComponent<ControladorCasilla>();

        // A non-cell object logs a warning and evaluates to false instead of throwing.
        if (controladorCasilla == null)
        {
            UnityEngine.Debug.LogWarning("El objeto proporcionado no tiene un componente Casilla.");
            return false;
        }

        switch (tipoCondicion)
        {
            case TipoCondicion.CasillaLibre:
                // bEvaluar true asks whether the cell is empty; false asks whether it holds
                // something.
                if (bEvaluar)
                {
                    return controladorCasilla.gContenido == null;
                }
                else
                {
                    return controladorCasilla.gContenido != null;
                }
            case TipoCondicion.ContieneObjeto:
                // An empty cell never contains the material, whatever materialEvaluar is.
                if (controladorCasilla.gContenido == null)
                {
                    return false;
                }
                else
                {
                    // Reference comparison between the content's Materiales and the chosen one;
                    // the content must carry ControladorObjetos.
                    return controladorCasilla.gContenido.GetComponent<ControladorObjetos>().materiales == materialEvaluar;
                }
            default:
                UnityEngine.Debug.LogWarning("Condición no implementada.");
                return false;
        }
    }
    public override Type ObtenerTipoEnum()
    {
        return typeof(TipoCondicion);
    }

    public override object ObtenerTipoCondicion()
    {
        return tipoCondicion;
    }

    public override void AsignarTipoCondicion(object tipoCondicion)
    {
        if (tipoCondicion is TipoCondicion)
        {
            this.tipoCondicion = (TipoCondicion)tipoCondicion;

        }
        else
        {
            throw new ArgumentException("Tipo de condición inválido");
        }
    }
}


[Serializable]
public class CondicionMesas : CondicionBase
{
    public enum TipoCondicion { Igual, Diferente, Vacía, ContieneMaterial, Llena }
    public TipoCondicion tipoCondicion;
    public Materiales materialRequerido; // Para comparar materiales
    public int cantidadRequerida;        // Para evaluar cantidad de materiales
    public override bool Evaluar(UnityEngine.GameObject objeto)
    {
        // Each guard below logs and returns false, so a missing table or inventory reads as
        // "condition not met".
        if (objeto == null)
        {
            UnityEngine.Debug.LogError("El objeto pasado para evaluar la condición es nulo.");
            return false;
        }

        UnityEngine.Debug.Log($"Evaluando condición en el objeto: {objeto.name}");
        
        ControladorMesas mesa = objeto.GetComponent<ControladorMesas>();
        if (mesa == null)
        {
            UnityEngine.Debug.LogError("El objeto no tiene un componente ControladorMesas.");
            return false;
        }

        ControladorInventario inventario = mesa.controladorInventario;
        if (inventario == null)
        {
            UnityEngine.Debug.LogError("El controlador de inventario en la mesa es nulo.");
            return false;
        }
        switch (tipoCondicion)
        {
            case TipoCondicion.Igual:
                // Matches by comparing the contained GameObject's name to the material's
                // nombreObjeto. An empty table is never Igual and always Diferente.
                return mesa.gObjetoContenido != null && mesa.gObjetoContenido.name == materialEvaluar.nombreObjeto;
            case TipoCondicion.Diferente:
                return mesa.gObjetoContenido == null || mesa.gObjetoContenido.name != materialEvaluar.nombreObjeto;
            case TipoCondicion.ContieneMaterial:
                // Looks only at the inventory, not at gObjetoContenido.
                return inventario.ContarMaterial(materialEvaluar.objeto) > 0;
            case TipoCondicion.Vacía:
                // Empty needs both no placed object and zero entries in ObjetosContenidos; the
                // result is whether that emptiness matches bEvaluar.
                return (mesa.gObjetoContenido == null && inventario.ObjetosContenidos.Count == 0) == bEvaluar;

            case TipoCondicion.Llena:
                // Full looks only at gObjetoContenido and ignores the inventory, so Vacía and
                // Llena are not simple opposites.
                return (mesa.gObjetoContenido != null) == bEvaluar;
            default:
                UnityEngine.Debug.LogError("Tipo de condición no reconocido.");
                return false;
        }
    }
    public override Type ObtenerTipoEnum()
    {
        return typeof(TipoCondicion);
    }

    public override object ObtenerTipoCondicion()
    {
        return tipoCondicion;
    }

    public override void AsignarTipoCondicion(object tipoCondicion)
    {
        if (tipoCondicion is TipoCondicion)
        {
            this.tipoCondicion = (TipoCondicion)tipoCondicion;
        }
        else
        {
            throw new ArgumentException("Tipo de condición inválido");
        }
    }
}
