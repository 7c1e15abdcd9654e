/*
 * Handles clicks on the action buttons of a robot's programming panels. A palette click goes
 * through AgregarBotonAccion, which checks energy and panel flags. It then either builds the
 * button at once or, for if, loop and create actions, starts a coroutine that opens a selection
 * menu and polls condicionConfirmada and condicionCancelada each frame before building.
 * GestionarCrearBoton takes a button from PoolBotones, parents it to the robot's content panel,
 * copies this component's references onto the new button's FuncionesBotones and records the action
 * in buttonManager.aAccionesSelec. If and loop buttons also set up the right-hand condition panel
 * and the energy display. Other methods add child actions inside an if or loop, reopen the info
 * panel of a placed if or loop, and remove buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static AccionInteractuar;
using System.Linq;

public class FuncionesBotones : MonoBehaviour
{
    /// <summary>
    /// Panel of the robot this button works on; its contentPanel parents new buttons and
    /// aAccionesSelec holds the placed top-level actions. When it is null, AgregarBotonAccion does
    /// nothing.
    /// </summary>
    public ButtonManager buttonManager;
    /// <summary>
    /// Action behind this button; GestionarCrearBoton and AgregarBotonAccionParaCondicional clone
    /// it for each new button, while placed if and loop buttons point at the if or loop object
    /// itself.
    /// </summary>
    public AccionBase accionBase;
    /// <summary>
    /// For an if palette button this holds the if that GestionarCrearBoton places; on a
    /// child-adding button it is the if that receives the new actions.
    /// </summary>
    public AccionCondicional accionCondicional;
    /// <summary>
    /// Same two roles as accionCondicional, for loops; when both are set, the if is used first.
    /// </summary>
    public AccionCiclo accionCiclo;
    public PoolBotones poolBotones;
    public ControladorMovimiento controladorMovimiento;
    public ControladorRobots controladorRobots;
    public Button button;
    public TMP_Text buttonText;
    /// <summary>
    /// Set by the selection menus; the waiting coroutines poll both each frame and reset them to
    /// false once they resume.
    /// </summary>
    public bool condicionConfirmada = false;
    public bool condicionCancelada = false;
    /// <summary>
    /// Recipe chosen in the creation menu; GestionarCrearBoton copies it into the AccionInteractuar
    /// of a Crear action.
    /// </summary>
    public Recetas receta;
    /// <summary>
    /// Picks the branch a child action joins: true places it with accionesSi, false with accionesNo
    /// of the if.
    /// </summary>
    public bool agregarSiNo;

    /// <summary>
    /// Both references are looked up in the scene here, replacing anything assigned in the
    /// inspector.
    /// </summary>
    void Start()
    {
        poolBotones = FindAnyObjectByType<PoolBotones>();
        controladorMovimiento = FindAnyObjectByType<ControladorMovimiento>();
    }

    /// <summary>
    /// Reopens the right-hand panel for an if or loop button that is already placed. It hands the
    /// action to ControladorPanelCondicionalDerecho and fills the info panel's condition, object
    /// and value boxes. It also registers this component as the panel's caller. Buttons of any
    /// other action type do nothing.
    /// </summary>
    public void ActivarMenuBotonCondPadre()
    {
        print("Padre");
        if(accionBase is AccionCondicional)
        {
            ControladorPanelCondicionalDerecho panelCondDer = FindAnyObjectByType<ControladorPanelCondicionalDerecho>();
            print("Era una accion Condicional, se prenderan los botones");
            panelCondDer.accionCondicional = accionBase as AccionCondicional;
            panelCondDer.ActivarBotones();
            print(panelCondDer.accionCondicional.condicion);
            print(panelCondDer.accionCondicional.condicion.ObtenerTipoCondicion());
            print(panelCondDer.accionCondicional.condicion.materialEvaluar);
            print(panelCondDer.accionCondicional.condicion.gSeleccionado);
            print(panelCondDer.accionCondicional.condicion.iEvaluar);

            ControladorPanelIfDerecho ifDerecho=  FindAnyObjectByType<ControladorCondicional>().controladorPanelIfDerecho;
            AccionCondicional condicional = panelCondDer.accionCondicional;

            ifDerecho.panelMenuIfInfo.SetActive(true);
            ifDerecho.controladorRobots = controladorRobots;
            ifDerecho.textoCasillaCondicion.text = condicional.condicion.ObtenerTipoCondicion().ToString();
            ifDerecho.textoCasillaObjeto.text = condicional.condicion.gSeleccionado.name;
            // The value box shows the material's name when the condition compares a material,
            // otherwise the boolean bEvaluar as text.
            if (condicional.condicion.materialEvaluar != null)
            {
                ifDerecho.textoCasillaValor.text = condicional.condicion.materialEvaluar.name;
            }
            else
            {
                ifDerecho.textoCasillaValor.text = condicional.condicion.bEvaluar.ToString();
            }
            ifDerecho.funcionesBotones = this;
            controladorMovimiento.PulsarActivarBotones();
        }
        else if(accionBase is AccionCiclo)
        {
            // Same steps as the if branch, applied to the loop action stored in accionCiclo.
            ControladorPanelCondicionalDerecho panelCondDer = FindAnyObjectByType<ControladorPanelCondicionalDerecho>();
            print("Era una accion Condicional, se prenderan los botones");
            panelCondDer.accionCiclo = accionBase as AccionCiclo;
            panelCondDer.ActivarBotones();
            print(panelCondDer.accionCiclo.condicion);
            print(panelCondDer.accionCiclo.condicion.ObtenerTipoCondicion());
            print(panelCondDer.accionCiclo.condicion.materialEvaluar);
            print(panelCondDer.accionCiclo.condicion.gSeleccionado);
            print(panelCondDer.accionCiclo.condicion.iEvaluar);

            ControladorPanelIfDerecho ifDerecho = FindAnyObjectByType<ControladorCondicional>().controladorPanelIfDerecho;
            AccionCiclo ciclo = panelCondDer.accionCiclo;

            ifDerecho.panelMenuIfInfo.SetActive(true);
            ifDerecho.controladorRobots = controladorRobots;
            ifDerecho.textoCasillaCondicion.text = ciclo.condicion.ObtenerTipoCondicion().ToString();
            ifDerecho.textoCasillaObjeto.text = ciclo.condicion.gSeleccionado.name;
            if (ciclo.condicion.materialEvaluar != null)
            {
                ifDerecho.textoCasillaValor.text = ciclo.condicion.materialEvaluar.name;
            }
            else
            {
                ifDerecho.textoCasillaValor.text = ciclo.condicion.bEvaluar.ToString();
            }
            ifDerecho.funcionesBotones = this;
            controladorMovimiento.PulsarActivarBotones();
        }
    }
    /// <summary>
    /// Removes a child button from its enclosing if or loop through accionBase, then clears that
    /// reference on this component; the if is handled first when both are set. Without a
    /// buttonManager nothing happens.
    /// </summary>
    public void EliminarBotonCondHijo()
    {
        print("Hijo");
        print(this.gameObject);
        if (buttonManager)
        {
            if (accionCondicional)
            {
                accionBase.EliminarBotonCondicional(buttonManager, poolBotones, accionCondicional, controladorRobots);
                accionCondicional = null;
            }
            else if (accionCiclo)
            {
                accionBase.EliminarBotonCiclo(buttonManager, poolBotones, accionCiclo, controladorRobots);
                accionCiclo = null;
            }
        }
    }
    /// <summary>
    /// Removes a top-level action. The robot's ControladorRobots is read from buttonManager's
    /// GameObject, and removal is delegated to accionBase only while the action is still in
    /// aAccionesSelec; otherwise it only logs.
    /// </summary>
    public void EliminarBoton()
    {
     

            print("Estoy en eliminar boton");
            controladorRobots = buttonManager.GetComponent<ControladorRobots>();
            GameObject objetoEliminado = gameObject;
            int i = buttonManager.aAccionesSelec.IndexOf(accionBase);
            print("Indice: " + i.ToString() + ", Boton: " + objetoEliminado.name + ", robot: " + buttonManager.name);

            if (i != -1)
            {
                accionBase.EliminarBoton(buttonManager, poolBotones, controladorRobots);
            }
            else
            {
                Debug.Log("Objeto no encontrado en la lista");
            }
        
    }

    /// <summary>
    /// Entry point for a palette click. It returns without effect when energy is zero or less, when
    /// clicks are disabled through bPulsarBoton, while a previous confirmation or cancellation is
    /// still flagged, or when no robot panel is set.
    /// </summary>
    public void AgregarBotonAccion()
    {
        if(controladorMovimiento.iCantEnergia <= 0)
        {
            return;
        }
        if (!controladorMovimiento.bPulsarBoton)
        {
            return;
        }
        if (controladorMovimiento.cAcciones.condicionConfirmada)
        {
            return;
        }
        if (controladorMovimiento.cAcciones.condicionCalcelada)
        {
            return;
        }
        if (buttonManager == null)
        {
            return;
        }
        // If and loop actions disable the buttons before opening their menu, and Crear only clears
        // bPulsarBoton; these three build their button later from the coroutine, and every other
        // action is built at once.
        if (accionBase.accion == AccionBase.Acciones.Si)
        {
            controladorMovimiento.PulsarDesactivarBotones();
            StartCoroutine(EsperarConfirmacionCondicion()); // Esperamos confirmación
        }
        else if(accionBase.accion == AccionBase.Acciones.Crear)
        {
            controladorMovimiento.bPulsarBoton = false;
            StartCoroutine(EsperarConfirmacionCreacion()); // Esperamos confirmación
          
        }
        else if (accionBase.accion == AccionBase.Acciones.Ciclo)
        {
            controladorMovimiento.PulsarDesactivarBotones();
            print("Se apreto clic en el ciclo");
            StartCoroutine(EsperarConfirmacionTipoBucle()); // Esperamos confirmación
        }
        else
        {
            GestionarCrearBoton();
        }
    }


    /// <summary>
    /// Starts the creation menu with this component and waits one frame at a time until the menu
    /// sets one of the two flags. On confirm, the chosen receta is used to build the button. Both
    /// flags are reset afterwards so the next click starts clean.
    /// </summary>
    IEnumerator EsperarConfirmacionCreacion()
    {
        // Inicia el menú de creación
        StartCoroutine(controladorMovimiento.menuCreacion.MenuCreacionCorrutina(this));

        // Espera hasta que se confirme o cancele la selección
        while (!condicionConfirmada && !condicionCancelada)
        {
            yield return null; // Espera 1 frame antes de volver a verificar
        }

        if (condicionConfirmada)
        {
            print("Esta es la receta que se cliceo: " + receta.nombreReceta);
            GestionarCrearBoton(); // Llamamos al método para crear el botón
        }
        else
        {
            Debug.Log("Condición cancelada, no se agrega la acción.");
        }


        condicionConfirmada = false;
        condicionCancelada = false;


    }

    /// <summary>
    /// Same wait for the loop-type menu; afterwards, confirmed or not, it re-enables button clicks
    /// and clears bPulsarRobot.
    /// </summary>
    IEnumerator EsperarConfirmacionTipoBucle()
    {
        print("Este objeto llamo a esperar condicion: " + gameObject.name);
        print("Este objeto llamo a esperar condicion y accion base es : " + accionBase.accion.ToString());
        StartCoroutine(controladorMovimiento.controladorCondicional.SeleccionTipoBucle(this));
        // Espera hasta que se confirme o cancele la selección
        while (!condicionConfirmada && !condicionCancelada)
        {
            yield return null; // Espera 1 frame antes de volver a verificar
        }
        if (condicionConfirmada)
        {
            GestionarCrearBoton(); // Llamamos al método para crear el botón
        }
        else
        {
            Debug.Log("Condición cancelada, no se agrega la acción.");
        }

        condicionConfirmada = false;
        condicionCancelada = false;
        controladorMovimiento.bPulsarBoton = true;
        controladorMovimiento.bPulsarRobot = false;

    }

    /// <summary>
    /// Same wait for the if-condition menu, started with the "if" argument; after either outcome it
    /// also sets bHabiaAccionCondicional on the robot, even when the if was cancelled.
    /// </summary>
    IEnumerator EsperarConfirmacionCondicion()
    {
        print("Este objeto llamo a esperar condicion: " + gameObject.name);
        print("Este objeto llamo a esperar condicion y accion base es : "  + accionBase.accion.ToString());
        StartCoroutine(controladorMovimiento.controladorCondicional.CondicionalIFCorrutina(this, "if"));
        // Espera hasta que se confirme o cancele la selección
        while (!condicionConfirmada && !condicionCancelada)
        {
            yield return null; // Espera 1 frame antes de volver a verificar
        }
        if (condicionConfirmada)
        {
            GestionarCrearBoton(); // Llamamos al método para crear el botón
        }
        else
        {
            Debug.Log("Condición cancelada, no se agrega la acción.");
        }

        controladorRobots.bHabiaAccionCondicional = true;
        condicionConfirmada = false;
        condicionCancelada = false;
        controladorMovimiento.bPulsarBoton = true;
        controladorMovimiento.bPulsarRobot = false;
    }
    /// <summary>
    /// Adds a child action inside the if or loop this button was set up for. It takes a child
    /// button from the pool, parents it to the robot's panel at 0.7 scale and registers it in
    /// lgBotones. The new button gets a clone of accionBase plus the same enclosing action and
    /// branch flag, so it can remove itself later. Energy of zero or less stops it before anything
    /// is created.
    /// </summary>
    public void AgregarBotonAccionParaCondicional()
    {

        print("Este objeto es el para condicional: " + this.gameObject?.ToString());
        if (controladorMovimiento.iCantEnergia <= 0)
        {
            return;
        }
        print("este es el objeto que tiene el button manager: " + buttonManager.name);

        GameObject nuevoBoton = poolBotones.ObtenerBoton(PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo);

        nuevoBoton.transform.SetParent(buttonManager.contentPanel, false);
        nuevoBoton.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        FuncionesBotones funcionesBotones = nuevoBoton.GetComponent<FuncionesBotones>();
        funcionesBotones.buttonManager = buttonManager;
        funcionesBotones.controladorRobots = controladorRobots;
        funcionesBotones.controladorRobots.cAcciones.lgBotones.Add(nuevoBoton);

        print("Se intento creo un boton hijo para una accion condicional, esta es la accionBase para condicion: " + accionBase.sAccion);
        AccionBase auxAccion = accionBase.Clonar();

        funcionesBotones.accionBase = auxAccion;
        funcionesBotones.accionCondicional = accionCondicional;
        funcionesBotones.accionCiclo = accionCiclo;
       

        funcionesBotones.accionBase.gBoton = nuevoBoton;
        funcionesBotones.buttonText.text = auxAccion.sAccion;
        funcionesBotones.agregarSiNo = agregarSiNo;

        // An enclosing if is used before a loop when both are set; with neither, the button is
        // created and named but joins no action.
        if(accionCondicional != null)
        {
            nuevoBoton.name = accionBase.sAccion + " condi";
            AgregarAccionToAccionCondicional(nuevoBoton, funcionesBotones, auxAccion);


        }else if (accionCiclo != null)
        {
            nuevoBoton.name = accionBase.sAccion + " while";
            nuevoBoton.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            accionCiclo.AgregarAccion(auxAccion, agregarSiNo);
            print(funcionesBotones.buttonManager.aAccionesSelec.IndexOf(accionCiclo) + accionCiclo.accionesSi.accionesBases.Count - 1);
            // Only the true branch of a loop is repositioned and updates the energy display; with
            // agregarSiNo false the button stays where SetParent put it, at the end of the panel.
            if (funcionesBotones.agregarSiNo)
            {
                // Example: loop button at sibling 4 and accionesSi holding 2 actions after the add
                // puts the new button at index 6, right after the existing branch children.
                nuevoBoton.transform.SetSiblingIndex(accionCiclo.gBoton.transform.GetSiblingIndex() + accionCiclo.accionesSi.accionesBases.Count); // Mueve el botón al final

                controladorMovimiento.ActualizarEnergiaInfoPantalla(accionCiclo.accionesSi.iCantEnergiaRestante);
            }
        }
    }

    /// <summary>
    /// Adds the action to the if branch chosen by agregarSiNo, moves the button in the hierarchy so
    /// it sits inside that branch, and shows that branch's remaining energy.
    /// </summary>
    private void AgregarAccionToAccionCondicional(GameObject nuevoBoton, FuncionesBotones fb, AccionBase accion)
    {
        accionCondicional.AgregarAccion(accion, agregarSiNo);
        if (fb.agregarSiNo)
        {
            print("En AgregarAccionToAccionCondicional TRUE");
            print("Este es el indice de la ac: " + fb.buttonManager.aAccionesSelec.IndexOf(accionCondicional).ToString());
            print("Esta es la cantidad de acciones en si: " + accionCondicional.accionesSi.accionesBases.Count.ToString());
            // The yes-branch buttons follow the if button directly, so the new one goes to the
            // if's index plus the yes count.
            nuevoBoton.transform.SetSiblingIndex(accionCondicional.gBoton.transform.GetSiblingIndex() + accionCondicional.accionesSi.accionesBases.Count); // Mueve el botón al final

            controladorMovimiento.ActualizarEnergiaInfoPantalla(accionCondicional.accionesSi.iCantEnergiaRestante);
        }
        else
        {
            print("En AgregarAccionToAccionCondicional FALSE");
            // Example: if button at sibling 3, yes branch with 2 actions, no branch with 1 after
            // the add: 3 + 2 + 1 + 1 = 7, where the + 1 skips the Else button that follows the
            // yes-branch buttons.
            int indiceIf = accionCondicional.gBoton.transform.GetSiblingIndex();
            int cantidadAListaBotones = accionCondicional.accionesSi.accionesBases.Count + 1 + accionCondicional.accionesNo.accionesBases.Count;
            int agregarAAccionIf = indiceIf + cantidadAListaBotones;
            print(agregarAAccionIf);

            // Actualizar la posición en la jerarquía
            nuevoBoton.transform.SetSiblingIndex(agregarAAccionIf);

            controladorMovimiento.ActualizarEnergiaInfoPantalla(accionCondicional.accionesNo.iCantEnergiaRestante);
        }
    }

    /// <summary>
    /// Builds the button for a new action and returns it. If and loop actions use the parent pool
    /// type and place accionCondicional or accionCiclo itself instead of the clone. A plain action
    /// with no enclosing if or loop uses the normal type at full scale and charges its cost to the
    /// robot. Anything else becomes a 0.7-scale child button.
    /// </summary>
    private GameObject GestionarCrearBoton()
    {
        print(accionBase);
        GameObject nuevoBoton;
        AccionBase auxAccion = accionBase.Clonar();
        print("Accion en crear boton accion: " + accionBase.accion.ToString());
        if (accionBase.accion == AccionBase.Acciones.Si)
        {
            auxAccion = accionCondicional;
            auxAccion.poolTipoObjeto = PoolBotones.TipoDeObjeto.botonPanelDerechoCondPadre;
            nuevoBoton = poolBotones.ObtenerBoton(auxAccion.poolTipoObjeto);
            var button = nuevoBoton.GetComponent<Button>();
            print(button.name);
            // Listeners from the button's earlier pool use are removed, and the click opens the
            // menu through the new button's own FuncionesBotones, not this palette button's.
            button.onClick.RemoveAllListeners();
            // El menu es el de la accion de este boton, no el del boton de la paleta
            button.onClick.AddListener(() =>
            {
                nuevoBoton.GetComponent<FuncionesBotones>().ActivarMenuBotonCondPadre();
            });
        }
        else if (accionBase.accion == AccionBase.Acciones.Ciclo)
        {
            auxAccion = accionCiclo;
            auxAccion.poolTipoObjeto = PoolBotones.TipoDeObjeto.botonPanelDerechoCondPadre;
            nuevoBoton = poolBotones.ObtenerBoton(auxAccion.poolTipoObjeto);
            var button = nuevoBoton.GetComponent<Button>();
            print(button.name);
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                nuevoBoton.GetComponent<FuncionesBotones>().ActivarMenuBotonCondPadre();
            });
           
        }
        else if (accionCondicional == null && accionCiclo == null)
        {
            print("Le agregue normal");
            auxAccion.poolTipoObjeto = PoolBotones.TipoDeObjeto.botonPanelDerechoCondNormal;

            nuevoBoton = poolBotones.ObtenerBoton(auxAccion.poolTipoObjeto);

            // Example: robot energy 10 and an action cost of 3 leaves 7, which is then shown on
            // screen.
            controladorRobots.iCantEnergia -= auxAccion.iCantEnergia;
            controladorMovimiento.ActualizarEnergiaInfoPantalla(controladorRobots.iCantEnergia);

            nuevoBoton.transform.localScale = new Vector3(1, 1, 1);

        }
        else
        {
            print("Le agregue Hijo");
            auxAccion.poolTipoObjeto = PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo;

            nuevoBoton = poolBotones.ObtenerBoton(auxAccion.poolTipoObjeto);

            nuevoBoton.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        }



        // Passing false keeps the local scale set above instead of adjusting it for the panel's
        // transform.
        nuevoBoton.transform.SetParent(buttonManager.contentPanel, false);
        auxAccion.gBoton = nuevoBoton;


        // The new button inherits this component's panel and robot and is tracked in the robot's
        // lgBotones list.
        FuncionesBotones funcionesBotones = nuevoBoton.GetComponent<FuncionesBotones>();
        funcionesBotones.accionBase = auxAccion;
        funcionesBotones.buttonManager = buttonManager;
        funcionesBotones.controladorRobots = controladorRobots;
        funcionesBotones.controladorRobots.cAcciones.lgBotones.Add(auxAccion.gBoton);




        // If and loop actions are added to aAccionesSelec inside their helpers; other actions are
        // added here, and a Crear action first receives the selected receta, which requires the
        // clone to be an AccionInteractuar.
        if (auxAccion.accion == AccionBase.Acciones.Si)
        {

            CrearBotonesIfElsePanelDerecho(nuevoBoton, auxAccion, funcionesBotones);


        }
        else if (auxAccion.accion == AccionBase.Acciones.Ciclo)
        {
            CrearBotonCicloPanelDerecho(nuevoBoton, auxAccion, funcionesBotones);

        }
        else if(auxAccion.accion == AccionBase.Acciones.Crear)
        {
            print("Cambiar receta a: " + receta?.ToString());
            (auxAccion as AccionInteractuar).receta = receta;
            funcionesBotones.buttonManager.aAccionesSelec.Add(auxAccion);
        }
        else
        {
            funcionesBotones.buttonManager.aAccionesSelec.Add(auxAccion);
        }


        nuevoBoton.name = funcionesBotones.accionBase.sAccion;
        funcionesBotones.buttonText.text = funcionesBotones.accionBase.sAccion;

        // The new button's own receta field comes from the scene's ControladorTurnos, separate
        // from the recipe stored on the action.
        funcionesBotones.receta = FindAnyObjectByType<ControladorTurnos>().receta;

        return nuevoBoton;
    }

    /// <summary>
    /// Shows the right-hand panel for a newly placed loop and clears any if held there. It seeds
    /// the loop's and its body's remaining energy from the robot's current energy and registers the
    /// loop in aAccionesSelec. Then it deducts the loop's own cost from the body's budget and
    /// displays the result.
    /// </summary>
    private void CrearBotonCicloPanelDerecho(GameObject nuevoBoton, AccionBase auxAccion, FuncionesBotones fb)
    {
        print("Aqui es donde se genera los botones del panel de la derecha PARA EL CICLO");
        nuevoBoton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        ControladorPanelCondicionalDerecho panelCondDer = FindAnyObjectByType<ControladorPanelCondicionalDerecho>();
        print("Era una accion Condicional, se prenderan los botones");
        panelCondDer.accionCondicional = null;
        panelCondDer.accionCiclo = auxAccion as AccionCiclo;
        panelCondDer.panelBotones.SetActive(true);
        panelCondDer.ActivarBotones();
        accionCiclo.iCantEnergiaRestante = controladorRobots.iCantEnergia;
        accionCiclo.accionesSi.iCantEnergiaRestante = controladorRobots.iCantEnergia;
        controladorMovimiento.iCantEnergia = controladorRobots.iCantEnergia;
        fb.buttonManager.aAccionesSelec.Add(accionCiclo);
        // Example: robot energy 10 and a loop cost of 2 leave the body 8 to spend.
        accionCiclo.accionesSi.iCantEnergiaRestante -= accionCiclo.iCantEnergia;
        controladorMovimiento.ActualizarEnergiaInfoPantalla(accionCiclo.accionesSi.iCantEnergiaRestante);

    }

    /// <summary>
    /// Does the same for an if, seeding both branches with the robot's energy. It also creates a
    /// second pool button labelled Else that shares the if action and opens the same menu. Only the
    /// yes branch's budget is reduced by the if's cost here.
    /// </summary>
    private void CrearBotonesIfElsePanelDerecho(GameObject nuevoBoton, AccionBase auxAccion, FuncionesBotones fb)
    {
        print("Aqui es donde se genera los botones del panel de la derecha para la condicion IF");
        nuevoBoton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        ControladorPanelCondicionalDerecho panelCondDer = FindAnyObjectByType<ControladorPanelCondicionalDerecho>();
        print("Era una accion Condicional, se prenderan los botones");
        panelCondDer.accionCiclo = null;
        panelCondDer.accionCondicional = auxAccion as AccionCondicional;
        panelCondDer.panelBotones.SetActive(true);
        panelCondDer.ActivarBotones();
        accionCondicional.iCantEnergiaRestante = controladorRobots.iCantEnergia;
        accionCondicional.accionesSi.iCantEnergiaRestante = accionCondicional.iCantEnergiaRestante;
        accionCondicional.accionesNo.iCantEnergiaRestante = accionCondicional.iCantEnergiaRestante;

        // The Else button uses the same pool type as the if button and is appended after it in the
        // panel.
        GameObject nuevoBotonElse = poolBotones.ObtenerBoton(auxAccion.poolTipoObjeto);
        nuevoBotonElse.transform.SetParent(buttonManager.contentPanel, false);
        accionCondicional.gBotonElse = nuevoBotonElse;
        FuncionesBotones funcionesBotonesElse = nuevoBotonElse.GetComponent<FuncionesBotones>();
        nuevoBotonElse.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        funcionesBotonesElse.accionBase = panelCondDer.accionCondicional;
        var button = nuevoBotonElse.GetComponent<Button>();
        print(button.name);
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            funcionesBotonesElse.ActivarMenuBotonCondPadre();
        });
        panelCondDer.accionCondicional.gBotonElse = nuevoBotonElse;
        funcionesBotonesElse.buttonText.text = "Else";
        fb.buttonManager.aAccionesSelec.Add(accionCondicional);
        accionCondicional.accionesSi.iCantEnergiaRestante -= accionCondicional.iCantEnergia;
        controladorMovimiento.ActualizarEnergiaInfoPantalla(accionCondicional.accionesSi.iCantEnergiaRestante);

    }

    /// <summary>
    /// Removes the first occurrence of this button's receta from the robot's lRecetasCrear and
    /// returns the button to the pool as botonAccion; when the recipe is not listed it only logs.
    /// </summary>
    public void EliminarBotonBM()
    {
        print("Estoy en eliminar boton BMMMMMM");
            GameObject objetoEliminado = gameObject;
            print(gameObject.name);
            int i = controladorRobots.lRecetasCrear.IndexOf(receta);
            print(i);
            if (i != -1)
            {
                print("ElimineBMMMMMM");
            controladorRobots.lRecetasCrear.RemoveAt(i);
                poolBotones.DevolverBoton(PoolBotones.TipoDeObjeto.botonAccion, objetoEliminado);
            }
            else
            {
                Debug.Log("Objeto no encontrado en la lista");
            }
        
    }


}
