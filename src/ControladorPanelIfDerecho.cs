/*
 * Drives the info panel of a conditional (if) action on the right side. Removing the conditional
 * works on the first AccionCondicional found among the current robot's selected actions. The
 * buttons of its yes and no branches and its own two buttons go back to the pool, it is dropped
 * from the selection, and the left panel is rebuilt. The movement buttons are then re-enabled and
 * the robot is selected again before the panel is hidden. Confirming only hides the panel.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ControladorPanelIfDerecho : MonoBehaviour
{
    public GameObject panelMenuIfInfo;
    public TextMeshProUGUI textoCasillaObjeto;
    public TextMeshProUGUI textoCasillaCondicion;
    public TextMeshProUGUI textoCasillaValor;
    public ControladorRobots controladorRobots;
    public FuncionesBotones funcionesBotones;
    public PoolBotones poolBotones;
    public void BotonEliminarPanelIf()
    {
        ControladorMovimiento cMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        ButtonManager buttonManager = cMovimiento.cr.buttonManager;
        // Assumes the selection holds at least one AccionCondicional; only the first one found is
        // handled.
        AccionCondicional ac = buttonManager.aAccionesSelec.Find(ac => ac is AccionCondicional) as AccionCondicional;
        print("Esta es la cantidad de acciones si:" + ac.accionesSi.accionesBases.Count);
        print("Esta es la cantidad de acciones no:" + ac.accionesNo.accionesBases.Count);
        // Poner el if no le quito energia al robot, asi que su energia queda como esta
        cMovimiento.ActualizarEnergiaInfoPantalla(cMovimiento.cr.iCantEnergia);
        //Desactivar los botones
        DesactivarBotonesAccionIf(cMovimiento,buttonManager, ac);
        print("Se apreto boton eliminar en el panel if");
        cMovimiento.cr.bHabiaAccionCondicional = false;
        //Acciones para el movimiento
        cMovimiento.PulsarActivarBotones();
        // Runs the robot's own click handling again, so its panels are rebuilt from the selection
        // that no longer holds the conditional.
        cMovimiento.cr.OnMouseDown();
        panelMenuIfInfo.SetActive(false);
    }

    /// <summary>
    /// Order matters here: the child buttons are returned while the branch lists still hold them,
    /// because the loops read gBoton from those lists. The left panel is rebuilt only after the
    /// conditional leaves aAccionesSelec, so the rebuild no longer sees it.
    /// </summary>
    private void DesactivarBotonesAccionIf(ControladorMovimiento cMovimiento,ButtonManager buttonManager, AccionCondicional ac)
    {
        //Sacarlos del panel y devolverlos al pool
        for (int i = 0; i < ac.accionesSi.accionesBases.Count; i++)  
        {
            poolBotones.DevolverBoton(PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo,ac.accionesSi.accionesBases[i].gBoton);
        }
        for (int i = 0; i < ac.accionesNo.accionesBases.Count; i++) 
        {
            poolBotones.DevolverBoton(PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo,ac.accionesNo.accionesBases[i].gBoton);
        }
        ac.accionesSi.accionesBases.Clear();
        ac.accionesNo.accionesBases.Clear();
        // Branch buttons are returned as botonPanelDerechoCondHijo, while the conditional's own
        // button and its else button are returned as botonPanelDerechoCondPadre.
        poolBotones.DevolverBoton(PoolBotones.TipoDeObjeto.botonPanelDerechoCondPadre,ac.gBotonElse);
        poolBotones.DevolverBoton(PoolBotones.TipoDeObjeto.botonPanelDerechoCondPadre,ac.gBoton);
        buttonManager.aAccionesSelec.Remove(ac);
        //Acomodando las acciones para el movimiento
        cMovimiento.cAcciones.AsignarBotonesPanelIzq(cMovimiento.cr.buttonManager, cMovimiento.cr);
    }

    public void BotonConfirmarPanelIf()
    {
        panelMenuIfInfo.SetActive(false);
        print("Se apreto boton condicional en el panel if");
    }

    public void AbrirMenuPanelIF()
    {
    }
    void Start()
    {
        // The pool is looked up when the scene starts, replacing whatever was set in the
        // inspector.
        poolBotones = FindAnyObjectByType<PoolBotones>();
    }

}
