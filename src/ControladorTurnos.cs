/*
 * Runs a turn for every robot in objsMover, one after another, in a coroutine started by
 * IniciarMovimiento, which won't start another while iniciarCoroutine is set. Each robot has its
 * selected actions shown in the right panel and its energy refilled from soRobot.attack. It then
 * runs those actions in order while energy allows, after which its buttons are returned and its
 * state is reset. Then every lever's chests empty their inventories one at a time, collectables
 * reset their lives, and the next objective is assigned before the buttons come back on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ControladorTurnos : MonoBehaviour
{
    public int iNumero;
    public ButtonManager buttonManager;
    public PoolBotones pool;
    public Recetas receta;
    public ControladorMovimiento controladorMovimiento;
    public List<ControladorObjetos> objsMover;
    public MaquinaEstado maquinaEstado;
    public List<ControladorPalanca> controladorPalancas;
    public List<ControladorRecolectables> controladorRecolectables;
    public List<CondicionBase> condicionBases;
    public int indCondiciones;
    public Coroutine iniciarCoroutine;
    void Start()
    {
        pool = FindAnyObjectByType<PoolBotones>();
        // The delivery controller assigns its objectives when the scene starts.
        FindAnyObjectByType<ControladorEntrega>().AsignarObjetivos();
    }

    public IEnumerator IniciarMovimientoCorrutina()
    {
        // Movement buttons stay disabled for the whole turn; both ways out of the coroutine turn
        // them back on.
        controladorMovimiento.PulsarDesactivarBotones();
        // Sin un robot elegido (Iniciar antes de tocar uno) no hay flecha ni panel que devolver
        controladorMovimiento.cr?.gFlecha.SetActive(false);

        controladorMovimiento.cr?.cAcciones.DevolverBotonesAccionesPanelDer(controladorMovimiento.cr);

        // Sin objetos que mover el turno termina aqui; espera un cuadro para que IniciarMovimiento
        // ya tenga guardada esta corrutina cuando se limpia
        if (objsMover.Count <= 0)
        {
            yield return null;
            iniciarCoroutine = null;
            controladorMovimiento.PulsarActivarBotones();
            yield break;
        }
        ControladorRobots cr = objsMover[0].GetComponent<ControladorRobots>();
        controladorMovimiento.cr = cr;
        buttonManager = cr.buttonManager;
        // An empty selection on the first robot only delays the turn by one frame; the loop still
        // runs.
        if (buttonManager.aAccionesSelec.Count <= 0)
        {
            yield return null;
        }

        print("Se inicio el turno");

        int j = 0;
        while (j < objsMover.Count)
        {
            cr = objsMover[j].GetComponent<ControladorRobots>();
            // WaitUntil calls AsignarBotonesPanelDer every frame until it returns true.
            yield return new WaitUntil(() => cr.cAcciones.AsignarBotonesPanelDer(cr.buttonManager, cr));
            cr.iCantEnergia = cr.soRobot.attack;
            controladorMovimiento.ActualizarEnergiaInfoPantalla(cr.iCantEnergia);
            cr.gFlecha.SetActive(true);
            buttonManager = cr.buttonManager;
            
            foreach (AccionBase accion in buttonManager.aAccionesSelec)
            {
                // An action that costs more than the remaining energy is skipped, but later ones
                // are still tried. With 5 energy and costs 3, 4 and 2, the first and third run and
                // 0 is left.
                if (cr.iCantEnergia >= accion.iCantEnergia)
                {
                    cr.iCantEnergia -= accion.iCantEnergia;
                    controladorMovimiento.ActualizarEnergiaInfoPantalla(cr.iCantEnergia);

                    // Each action's coroutine finishes before the next cost is checked.
                    yield return StartCoroutine(accion.Ejecutar(cr));
                }
            }
            print("Se terminaron de ejercutar las acciones y este es w:"+j);
            print("este es cr:"+cr);
            cr.cAcciones.buttonManager = buttonManager;
            yield return new WaitUntil(() => cr.cAcciones.DevolverBotonesAccionesPanelDer(cr));
            ResetearValoresRobot(cr);
            yield return null;
            j++;
        }

        foreach (ControladorPalanca controladorPalanca in controladorPalancas)
        {
            foreach (GameObject cofre in controladorPalanca.cofres)
            {
                ControladorInventario controladorInventario = cofre.GetComponent<ControladorInventario>();
                ControladorMesas controladorMesas = cofre.GetComponent<ControladorMesas>();
                // When VaciarInventario returns null nothing is awaited; otherwise chests empty
                // one after another.
                Tween tween = controladorInventario.VaciarInventario(controladorMesas);
                if (tween != null)
                { 
                    yield return tween.WaitForCompletion();
                }
            }
        }

        j = 0;
        while (j < controladorRecolectables.Count)
        {
            yield return controladorRecolectables[j].controladorVidas.ResetearVidas(controladorRecolectables[j]);
            j++;
        }

        // cr still refers to the last robot processed, so only its panel is hidden here.
        cr.cAcciones.panelCondDer.panelBotones.SetActive(false);
        cr.cAcciones.aAccioneseDefecto = null;

        controladorMovimiento.ActualizarEnergiaInfoPantalla(0);
        yield return null;

        // Un objetivo cumplido lleva al siguiente cuando termina la ejecucion.
        FindAnyObjectByType<ControladorEntrega>().AsignarDatosDeSiguienteObjetivo();

        // Clearing the handle lets the next IniciarMovimiento start a new turn.
        iniciarCoroutine = null; 
        controladorMovimiento.PulsarActivarBotones();
    }

    private void ResetearValoresRobot(ControladorRobots cr)
    {
        print("Despues de devolver las acciones de la derecha");
        cr.cAcciones.lgBotones.Clear();
        // buttonManager was last set to this robot's buttonManager in the loop, so this clears the
        // robot's own selection.
        buttonManager.aAccionesSelec.Clear();
        cr.lRecetasCrear.Clear();
        cr.iCantEnergia = cr.soRobot.attack;
        cr.gFlecha.SetActive(false);

        cr.cAcciones.DevolverBotonesPanelIzq(cr.cAcciones);

        
        cr.bHabiaAccionCondicional = false;
    }

    public void AgregarOtroObjetoMover(ControladorObjetos controladorObjetoAgregar)
    {
        print("Se agrego un objeto a la lista de objetos a mover");
        objsMover.Add(controladorObjetoAgregar);
    }

    public void IniciarMovimiento()
    {
        if (iniciarCoroutine == null)
        {
            iniciarCoroutine = StartCoroutine(IniciarMovimientoCorrutina());
        }
    }
}
