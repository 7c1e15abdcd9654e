using System.Collections;
using UnityEngine;

/// <summary>
/// If del programa de un robot: al ejecutarse evalua su condicion sobre el objeto elegido y corre
/// las acciones Si cuando se cumple, si no las acciones No.
/// </summary>
[CreateAssetMenu(fileName = "AccionCondicional", menuName = "Acciones/Accion Condicional")]
public class AccionCondicional : AccionBase
{
    public CondicionBase condicion;
    public BloqueAcciones accionesSi = new BloqueAcciones();
    public BloqueAcciones accionesNo = new BloqueAcciones();
    // Boton "Else" del panel derecho, entre las acciones Si y las No
    public GameObject gBotonElse;
    // Energia que tenia el robot cuando se agrego el if
    public int iCantEnergiaRestante;

    /// <summary>
    /// Agrega la accion a la lista Si (si es true) o a la No, y le descuenta su costo a la energia
    /// que le queda a esa lista.
    /// </summary>
    public void AgregarAccion(AccionBase accionAgregar, bool si)
    {
        (si ? accionesSi : accionesNo).Agregar(accionAgregar);
    }

    public override IEnumerator Ejecutar(ControladorRobots robot)
    {
        Debug.Log("En ejecutarSi: " + sAccion + ". El ROBOT: " + robot.name);
        controladorMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        // Un if sin condicion (ej: uno clonado de la paleta dentro de otro if) no hace nada
        if (condicion == null)
        {
            Debug.Log("El if no tiene condicion");
            yield break;
        }
        if (condicion.Evaluar(condicion.gEvaluar))
        {
            Debug.Log("Se cumplio la condicion, acciones Si");
            yield return EjecutarAcciones(accionesSi.accionesBases, robot);
        }
        else
        {
            Debug.Log("No se cumplio la condicion, acciones No");
            yield return EjecutarAcciones(accionesNo.accionesBases, robot);
        }
        yield return null;
    }

    /// <summary>
    /// Quita el if con sus hijos y su Else. Al robot no se le cobro nada por el if (su costo se
    /// desconto de la lista Si), asi que su energia queda igual.
    /// </summary>
    public override void EliminarBoton(ButtonManager bm, PoolBotones pool, ControladorRobots cr)
    {
        foreach (AccionBase accionHija in accionesSi.accionesBases)
        {
            DevolverBoton(pool, PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo, accionHija.gBoton, cr);
        }
        foreach (AccionBase accionHija in accionesNo.accionesBases)
        {
            DevolverBoton(pool, PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo, accionHija.gBoton, cr);
        }
        accionesSi.accionesBases.Clear();
        accionesNo.accionesBases.Clear();
        DevolverBoton(pool, PoolBotones.TipoDeObjeto.botonPanelDerechoCondPadre, gBotonElse, cr);
        gBotonElse = null;
        DevolverBoton(pool, poolTipoObjeto, gBoton, cr);
        bm.aAccionesSelec.Remove(this);
        TerminarEliminarBloque(cr);
    }
}
