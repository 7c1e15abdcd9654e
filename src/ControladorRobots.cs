/*
 * Robot component that owns an inventory on its own GameObject, shows its material counts in UI
 * slots and moves or rotates through coroutines. Start finds the panel, action, delivery and
 * movement controllers and collects the slots tagged CantVariables. A click makes the robot the
 * movement controller's current robot, moves the arrow marker to it and reloads the action panel
 * with its ButtonManager. The energy shown comes from a pending conditional or loop action when
 * one is selected. Held objects are tracked both in the inventory list and in gContenido, the
 * object shown at gLugarObjeto.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class ControladorRobots : MonoBehaviour
{

    public Robots soRobot;

    [HideInInspector]
    public int indiceRotacion;


    public GameObject gHerramienta;
    public GameObject gLugarHerramientas;


    public ControladorObjetos controladorObjetos;


    public int iCantEnergia = 5;
    public int iCantTiposVariables = 2;

    public GameObject gLugarObjeto;
    public GameObject gContenido;
    public GameObject gPanelDer;
    public GameObject gFlecha;

    public ControladorMovimiento cMovimiento;
    public ControladorInventario cInventario;
    public ControladorPanelDer cPanelDer;
    public ControladorAccionesPanelIzq cAcciones;

    public List<ControladorVariables> lcVariables;

    public List<ControladorVariables> lMaterialesInventario;
    public List<Recetas> lRecetasCrear;

    public List<string> lString;

    public ListaAcciones listaAccionesRobot;

    public ButtonManager buttonManager;

    public ControladorMovimiento.DireccionMovimiento direccionRotaciones;

    public List<int> Rotaciones;

    public bool bDondeAgregarSiNo;

    public bool bHabiaAccionCondicional;

    public ControladorEntrega cEntrega;

    public Vector2 v2Casilla;

    public Renderer renderer;



    public void AsignarListaAcciones(ListaAcciones listaAcciones)
    {
        listaAccionesRobot = listaAcciones;
    }

    /// <summary>
    /// A material that is new to the inventory is refused once iCantTiposVariables distinct kinds
    /// are held. Any kind already held four or more times is also refused. For example, with the
    /// default limit of 2 and kinds A and B held, kind C fails, and a fifth A fails the count
    /// check.
    /// </summary>
    public bool ComprobarInventario(Materiales objetoEvaluar)
    {
        List<Materiales> lListaMat = cInventario.ListaMateriales();
        if (!lListaMat.Contains(objetoEvaluar))
        {
            print("material obtenido que no esta en el inventario: " + objetoEvaluar.name);
            if (lListaMat.Count >= iCantTiposVariables)
            {
                print("No se puede agregar por que no hay iCantTiposVariables: " + objetoEvaluar.name);
                return false;
            }

        }
        if(cInventario.ContarMaterial(objetoEvaluar.objeto) >= 4)
        {
            print("no se puede agregar, no hay espacio en el inventario del robot para este tipo: " + objetoEvaluar.name);
            return false;
        }
        return true;
                
    }

    public void CambiarColor(Color color)
    {
        renderer.material.color = color;
    }


    public Tween AgregarObjeto(GameObject objAgregar)
    {
        Tween tween = cInventario.AgregarObjetoRobot(objAgregar, this);
        ActualizarInventarioUI();
        return tween;

    }

    public void DejarObjeto()
    {
        // Removes the displayed object by its index, hides it and refreshes the UI. It then
        // promotes the new front object and shows it at the holding spot; with an empty list,
        // gContenido stays null.
        cInventario.ObjetosContenidos.RemoveAt(cInventario.ObjetosContenidos.IndexOf(gContenido));
        gContenido.SetActive(false);
        gContenido = null;
        ActualizarInventarioUI();
        if (cInventario.ObjetosContenidos.Count <= 0) return;
        gContenido = cInventario.ObjetosContenidos[0];
        gContenido.SetActive(true);
        gContenido.transform.SetParent(gLugarObjeto.transform);
        gContenido.transform.position = gLugarObjeto.transform.position;

    }

    /// <summary>
    /// Appends the floor object to the end of the given inventory. If that robot already shows an
    /// object, the new one is hidden; otherwise it is parented and placed at the holding spot and
    /// becomes the shown object. The cell then records the robot as its content.
    /// </summary>
    public void RecogerMaterialPiso(ControladorRobots controladorRobots, ControladorCasilla cPosterior, ControladorObjetos objeto, ControladorInventario inventarioRobot)
    {
        inventarioRobot.ObjetosContenidos.Add(objeto.gameObject);
        if (controladorRobots.gContenido != null)
        {
            objeto.gameObject.SetActive(false);
        }
        else { cPosterior.gContenido.transform.SetParent(controladorRobots.gLugarObjeto.transform); cPosterior.gContenido.transform.position = controladorRobots.gLugarObjeto.transform.position; controladorRobots.gContenido = cPosterior.gContenido; }
        cPosterior.gContenido = controladorRobots.gameObject;
        controladorRobots.ActualizarInventarioUI();
    }

    /// <summary>
    /// Maps 0 to Izquierda, 1 to Arriba, 2 to Derecha and 3 to Abajo; any other value leaves
    /// direccionRotaciones unchanged.
    /// </summary>
    public void AsignarRotacion(int i)
    {
        switch (i)
        {
            case 0:
                direccionRotaciones = ControladorMovimiento.DireccionMovimiento.Izquierda;
                break;
            case 1:
                direccionRotaciones = ControladorMovimiento.DireccionMovimiento.Arriba;
                break;
            case 2:
                direccionRotaciones = ControladorMovimiento.DireccionMovimiento.Derecha;
                break;
            case 3:
                direccionRotaciones = ControladorMovimiento.DireccionMovimiento.Abajo;
                break;

        }
    }

    public IEnumerator MoverPersonajeTransform(Transform posicionFinal)
    {
        // Speed comes from this robot's own material data, so the robot needs a ControladorObjetos
        // component. The loop stops within 0.1 units of the target and does not snap to the exact
        // position.
        float velocidad = GetComponent<ControladorObjetos>().materiales.velocidad;
        while (Vector3.Distance(transform.position, posicionFinal.position) > 0.1f)
        {
            transform.position = Vector3.MoveTowards(transform.position, posicionFinal.position, velocidad * Time.deltaTime);
            yield return null;
        }
    }

    public IEnumerator RotarPersonajeTransform(GameObject objMover, ControladorMovimiento.DireccionMovimiento direccion)
    {
        float velocidadRotacion = 5f;
        Quaternion rotacionObjetivo = Quaternion.identity;
        // Izquierda faces yaw 0, Arriba 90, Derecha 180 and Abajo 270 degrees; any other value
        // targets the identity rotation.
        switch (direccion)
        {
            case ControladorMovimiento.DireccionMovimiento.Izquierda:
                rotacionObjetivo = Quaternion.Euler(0f, 0f, 0f);
                break;

            case ControladorMovimiento.DireccionMovimiento.Derecha:
                rotacionObjetivo = Quaternion.Euler(0f, 180f, 0f);
                break;

            case ControladorMovimiento.DireccionMovimiento.Arriba:
                rotacionObjetivo = Quaternion.Euler(0f, 90f, 0f);
                break;

            case ControladorMovimiento.DireccionMovimiento.Abajo:
                rotacionObjetivo = Quaternion.Euler(0f, 270f, 0f);
                break;
        }


        // Slerp with a factor of 5 times deltaTime eases toward the target. Once within 0.1
        // degrees, the rotation snaps exactly to the target.
        while (Quaternion.Angle(objMover.transform.rotation, rotacionObjetivo) > 0.1f)
        {
            objMover.transform.rotation = Quaternion.Slerp(objMover.transform.rotation, rotacionObjetivo, velocidadRotacion * Time.deltaTime);
            yield return null;
        }
        objMover.transform.rotation = rotacionObjetivo;

    }

    public void OnMouseDown()
    {
        // Clicks are ignored while bPulsarRobot is set.
        if (cMovimiento.bPulsarRobot) return;
        cPanelDer.gVariables.SetActive(true);
        cPanelDer.gAcciones.SetActive(true);
        // Hides the previous robot's arrow before this robot becomes the current one.
        if (cMovimiento.cr != null)
        {
            cMovimiento.cr.gFlecha.SetActive(false);
        }
        cMovimiento.cr = this;

        cMovimiento.bPulsarBoton = true;
        // Stops any routines running on the conditional controller and hides its panel.
        cMovimiento.condicionalIF.StopAllCoroutines();
        cMovimiento.condicionalIF.panel.SetActive(false);
        gFlecha.SetActive(true);
        // Looks for a conditional or loop action among this robot's selected actions; a
        // conditional wins if both exist. The Si branch's remaining energy is then shown instead
        // of the robot's own energy.
        AccionCondicional accionCond = buttonManager.aAccionesSelec.Find(ac => ac is AccionCondicional) as AccionCondicional;
        AccionCiclo accionCiclo = buttonManager.aAccionesSelec.Find(ac => ac is AccionCiclo) as AccionCiclo;

        if (accionCond != null)
        {
            print("Al cambiar de robot se encontro una accion condicional");

            cAcciones.panelCondDer.panelBotones.SetActive(true);

            cAcciones.AsignarFuncionClicBotonesIzqCondicional(accionCond, this);
            cAcciones.bAgregarSiNo = true;
            cMovimiento.ActualizarEnergiaInfoPantalla(accionCond.accionesSi.iCantEnergiaRestante);

        }else if(accionCiclo != null)
        {
            cAcciones.panelCondDer.panelBotones.SetActive(true);

            cAcciones.AsignarFuncionClicBotonesIzqCiclo(accionCiclo, this);
            cAcciones.bAgregarSiNo = true;
            cMovimiento.ActualizarEnergiaInfoPantalla(accionCiclo.accionesSi.iCantEnergiaRestante);

        }
        else
        {
            cAcciones.panelCondDer.panelBotones.SetActive(false);

            cMovimiento.ActualizarEnergiaInfoPantalla(iCantEnergia);
        }
        ActualizarInventarioUI();
        cAcciones.CambiarButtonManager(buttonManager, this);
        
        
        

    }
    /// <summary>
    /// Fills the slots in order with the distinct materials and their counts. Slots beyond the
    /// number of kinds show the question-mark material with zero; for example, with 3 slots and
    /// kinds [A, B], slot 2 gets the placeholder.
    /// </summary>
    public void ActualizarInventarioUI()
    {
        List<Materiales> lListaMat = cInventario.ListaMateriales();
        for (int i = 0; i < lcVariables.Count; i++)
        {
            if (i < lListaMat.Count)
            {
                lcVariables[i].materialObjeto = lListaMat[i];
                lcVariables[i].AsignarVariables(cInventario.ContarMaterial(lcVariables[i].materialObjeto.objeto));


            }
            else
            {
                lcVariables[i].materialObjeto = lcVariables[i].materialObjetoInterrogacion;
                lcVariables[i].AsignarVariables(0);
            }

        }
    }



    void Start()
    {
        gPanelDer = GameObject.Find("PanelDer");
        cPanelDer = gPanelDer.GetComponent<ControladorPanelDer>();
        cInventario = gameObject.GetComponent<ControladorInventario>();
        cAcciones = FindAnyObjectByType<ControladorAccionesPanelIzq>();
        cEntrega = FindAnyObjectByType<ControladorEntrega>();


        // Every robot collects the same scene-wide tagged slots, so the robot that refreshes last
        // decides what they show.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("CantVariables");
        foreach (GameObject obj in objs)
        {
            lcVariables.Add(obj.GetComponent<ControladorVariables>());
        }

        cMovimiento = FindAnyObjectByType<ControladorMovimiento>();

        indiceRotacion = 0;








    }




}
