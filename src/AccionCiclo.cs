using System.Collections;
using UnityEngine;

/// <summary>
/// Ciclo (while o for) del programa de un robot: repite su cuerpo mientras la condicion se cumpla
/// y el robot pueda pagar alguna de sus acciones.
/// </summary>
[CreateAssetMenu(fileName = "AccionCiclo", menuName = "Acciones/Accion Ciclo")]
public class AccionCiclo : AccionBase
{
    public CondicionBase condicion;
    // Cuerpo del ciclo
    public BloqueAcciones accionesSi = new BloqueAcciones();
    // Energia que tenia el robot cuando se agrego el ciclo
    public int iCantEnergiaRestante;

    /// <summary>
    /// Agrega la accion al cuerpo del ciclo (un ciclo no tiene lista No) y le descuenta su costo a
    /// la energia que le queda al cuerpo.
    /// </summary>
    public void AgregarAccion(AccionBase accionAgregar, bool si)
    {
        accionesSi.Agregar(accionAgregar);
    }

    public override IEnumerator Ejecutar(ControladorRobots robot)
    {
        Debug.Log("En ejecutarCiclo: " + sAccion + ". El ROBOT: " + robot.name);
        controladorMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        if (condicion == null)
        {
            Debug.Log("El ciclo no tiene condicion");
            yield break;
        }
        while (condicion.Evaluar(condicion.gEvaluar))
        {
            yield return EjecutarAcciones(accionesSi.accionesBases, robot);
            // Si en una vuelta no se pudo pagar ninguna accion, el ciclo termina
            if (iAccionesPagadas == 0)
            {
                Debug.Log("Sin energia para el cuerpo del ciclo");
                break;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Quita el ciclo con sus hijos; su costo se desconto del cuerpo, no del robot.
    /// </summary>
    public override void EliminarBoton(ButtonManager bm, PoolBotones pool, ControladorRobots cr)
    {
        foreach (AccionBase accionHija in accionesSi.accionesBases)
        {
            DevolverBoton(pool, PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo, accionHija.gBoton, cr);
        }
        accionesSi.accionesBases.Clear();
        DevolverBoton(pool, poolTipoObjeto, gBoton, cr);
        bm.aAccionesSelec.Remove(this);
        // El panel Si/No deja de apuntar al ciclo quitado
        if (cr.cAcciones.panelCondDer.accionCiclo == this) cr.cAcciones.panelCondDer.accionCiclo = null;
        TerminarEliminarBloque(cr);
    }
}
