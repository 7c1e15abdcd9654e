/*
 * Drives a scripted tutorial that shows numbered dialogue entries from gestorDialogos. Each
 * entry's special action highlights scene objects with DOTween shakes or colour pulses, places
 * objects on the board, or starts a coroutine that waits for the player to act before moving on.
 * Dialogue ids are indiceDialogo turned into a string, starting at 1. SiguienteDialogo increments
 * the index and calls MostrarDialogo, which runs ProcesarAccionEspecial, and that can call
 * SiguienteDialogo again, so one advance may chain through several entries. Highlight tweens share
 * the animacionActual sequence. ActivarMenuDialogos and DesactivarMenuDialogos swap which of the
 * dialogue panel and the secondary-instruction panel is visible.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ControladorDialogos : MonoBehaviour
{
    public GestorDialogos gestorDialogos;

    [Header("Referencias UI")]
    public TextMeshProUGUI textoDialogo;
    public TextMeshProUGUI nombrePersonaje;
    public GameObject panelDialogo;
    public GameObject fondoDialogo;
    public GameObject opcionesUI; // Contenedor de botones de opción
    public GameObject robotPrefab; // Prefab de las opciones del robot
    public GameObject mesaEntrega;
    public GameObject madera;
    public GameObject botonSiguiente; // Boton para avanzar el dialogo, luego de hacer alguna accion
    public GameObject botonIniciar; // Boton para simular todas las acciones
    public GameObject cajaVerde; // Caja que se destaca para explicar su funcionamiento al comienzo
    public GameObject cajaRoja; // Caja que se destaca para explicar su funcionamiento al comienzo
    public GameObject palanca; // Caja que se destaca para explicar su funcionamiento al comienzo
    public GameObject mesaCrear; // Caja que se destaca para explicar su funcionamiento al comienzo
    public GameObject casillaEjemplo; // Caja que se destaca para explicar su funcionamiento al comienzo
    public GameObject botonObjetoCondicional; // Boton que se destaca para explicar su funcionamiento al comienzo
    public GameObject botonCondicionCondicional; // Boton que se destaca para explicar su funcionamiento al comienzo
    public GameObject botonValorCondicional; // Boton que se destaca para explicar su funcionamiento al comienzo
    public GameObject botonNoCondicional; // Boton que se destaca para explicar su funcionamiento al comienzo
    public GameObject botonAyuda; // Boton que se destaca para explicar su funcionamiento al comienzo
    public GameObject botonConfirmar; // Boton que se destaca para explicar su funcionamiento al comienzo
    public GameObject preRobot; // Robot de color azul para cambiar de color
    /// <summary>
    /// Scene robot that ActualizarAcciones hands preset action lists to, and that SacudirRobot
    /// places at board position (0, 0); preRobot above is only used as the template that
    /// EsperarApretarClicNuevoRobot instantiates.
    /// </summary>
    public GameObject robot1
    ; // Robot de color azul para cambiar de color
    public Materiales materialTablon;
    public Materiales materialLosa;
    public Materiales materialHacha;

    /// <summary>
    /// Also serves as the id of the entry on screen, since MostrarDialogo is always called with
    /// this value as a string; coroutines compare it to notice when the player moves past a
    /// dialogue.
    /// </summary>
    public int indiceDialogo = 1; // Cuenta en que número de diálogo va
    /// <summary>
    /// Consumed in order: each ActualizarAcciones call takes the entry at indiceListaAcciones and
    /// then increments it, so the list needs at least as many entries as there are actions that
    /// call it.
    /// </summary>
    public List<ListaAcciones> lAccionesRobot; // Lista de opciones de los modos de acciones preestablecidos, tanto para el propio robot como el nuevo robot
    public List<string> instruccionesSecundarias;
    public GameObject menuInstruccionesSecundarias;
    public TextMeshProUGUI textoInstruccionesSecundarias;
    /// <summary>
    /// Index of the next string to show from instruccionesSecundarias;
    /// SiguienteInstruccionesSecundarias reads it and then increments it.
    /// </summary>
    public int indiceInstSecun;
    public int indiceListaAcciones;
    public ControladorTablero controladorTablero;
    public ControladorMovimiento controladorMovimiento;
    /// <summary>
    /// Single sequence for the current highlight; ProcesarAccionEspecial and SiguienteDialogo stop
    /// it before it is replaced, so only one highlight runs at a time.
    /// </summary>
    private Sequence animacionActual;

    private GestorDialogos.Dialogo dialogoActual;


    private void Start()
    {
        // Both controllers must be found before anything else runs, because the first dialogue's
        // special action and the button calls below use them.
        controladorTablero = FindAnyObjectByType<ControladorTablero>();
        controladorMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        controladorMovimiento.PulsarDesactivarBotones();
        // With the default indiceDialogo of 1, this shows the entry with id "1".
        MostrarDialogo(indiceDialogo.ToString());
    }
    // Asigna a la compañera una predeterminada lista acciones, con lógicas 
    public void ActualizarAcciones(ControladorRobots cRobots)
    {
        // Returns the left-panel buttons before the robot receives a new list, then calls the
        // robot's OnMouseDown directly, as a click on it would, after the list is assigned.
        controladorMovimiento.cAcciones.DevolverBotonesPanelIzq(controladorMovimiento.cAcciones);
        cRobots.AsignarListaAcciones(lAccionesRobot[indiceListaAcciones]);
        indiceListaAcciones++;
        cRobots.OnMouseDown();
    }
    // Avanza en el texto secundario
    public void SiguienteInstruccionesSecundarias()
    {
        // Each call shows the next string; calling it more times than instruccionesSecundarias has
        // entries makes the list indexer throw.
        textoInstruccionesSecundarias.text = instruccionesSecundarias[indiceInstSecun];
        indiceInstSecun++;
    }

    // Mueve el cartel del texto secundario para que este visible
    public void ActivarInstruccionesSecundarias()
    {
        print("se activo el panel instsecund");
        menuInstruccionesSecundarias.SetActive(true);
    }

    // Mueve el cartel del texto secundario para que no este visible
    public void DesactivarInstruccionesSecundarias()
    {
        menuInstruccionesSecundarias.SetActive(false);
    }

    public void MostrarDialogo(string id)
    {
        print("EN MOSTRAR DIALOGOS INDICE: " + indiceDialogo.ToString());
        // The bound is checked against the index, not the id passed in: with 40 dialogues, an
        // index of 41 logs the warning and shows nothing.
        if (indiceDialogo > gestorDialogos.dialogos.Count)
        {
            Debug.LogWarning("No hay más diálogos.");
            return;
        }

        dialogoActual = gestorDialogos.ObtenerDialogoPorID(id);

        if (dialogoActual != null)
        {
            nombrePersonaje.text = dialogoActual.Personaje;
            textoDialogo.text = dialogoActual.Texto;


            // Entries with options hand them to MostrarOpciones; entries without options hide the
            // option container.
            if (dialogoActual.Opciones.Count > 0)
                MostrarOpciones(dialogoActual.Opciones);
            else
                opcionesUI.SetActive(false);


            // Runs after the text is set, so an action that advances again overwrites this text
            // within the same frame.
            ProcesarAccionEspecial(dialogoActual.Accion);
        }
        else
        {
            Debug.LogError($"No se encontró el diálogo con ID: {id}");
        }
    }
    // Inicia la corrutina para esperar por una interacccion del usuario
    public void EmpezarSecuencia()
    {
        StartCoroutine(EsperarPorClic());
    }
    // Espera a que se apete el boton iniciar
    public IEnumerator EsperarClicBotonIniciar()
    {
        ControladorTurnos controladorTurnos = FindAnyObjectByType<ControladorTurnos>();
        // A non-null iniciarCoroutine on the turn controller marks that the run started by Iniciar
        // is in progress; null again marks that it has finished.
        yield return new WaitUntil(() => controladorTurnos.iniciarCoroutine != null);
        // The dialogue panel stays hidden while the actions play, and the next entry is loaded
        // behind it so that it is ready when the panel comes back.
        DesactivarMenuDialogos();
        print("Se apreto el boton iniciar.");
        SiguienteDialogo();
        yield return new UnityEngine.WaitUntil(() => controladorTurnos.iniciarCoroutine == null);
        ActivarMenuDialogos();
        print("Se terminaron las acciones.");
        botonSiguiente.SetActive(true);

    }
    // Espera a que se apete un clic en el panel izquiero
    public IEnumerator EsperarClicPanelIzq()
    {
        ButtonManager bm = robotPrefab.GetComponent<ButtonManager>();
        // Advances once the robot prefab's ButtonManager holds at least one selected action.
        yield return new UnityEngine.WaitUntil(() => bm.aAccionesSelec.Count > 0);
        SiguienteDialogo();
        botonSiguiente.SetActive(true);
    }

    // Espera que el jugador haga clic en el objeto
    private IEnumerator EsperarPorClic()
    {
        Debug.Log("Esperando que se haga clic en el objeto...");


        // Esperar hasta que se haga clic en el objeto
        yield return new UnityEngine.WaitUntil(() => controladorMovimiento.cr != null);
        botonSiguiente.SetActive(true);
        SiguienteDialogo();
        Debug.Log("¡Objeto clickeado! Continuando...");
    }

    // Espera a que se obtenga una recompensa pendiente
    private IEnumerator EsperarPorObtenerRecompensa(ControladorRecompensa cRecompensa)
    {
        // Takes a snapshot of cantidadDada on the first pending reward; the wait ends only when
        // that value drops below the snapshot. It needs lRecompensasPendientes to have at least
        // one entry when the coroutine starts.
        int cantidadOriginal = cRecompensa.lRecompensasPendientes[0].cantidadDada;
        yield return new UnityEngine.WaitUntil(() => cantidadOriginal > cRecompensa.lRecompensasPendientes[0].cantidadDada);
        SiguienteInstruccionesSecundarias();
        ActivarMenuDialogos();
    }
    private IEnumerator EsperarCerrarPanelRecompensa(ControladorRecompensa cRecompensa)
    {
        // Hands control back to the dialogue once the reward panel is no longer active in the
        // hierarchy.
        yield return new UnityEngine.WaitUntil(() => !cRecompensa.panelRecompensas.activeInHierarchy);
        print("Se cerro el panel");
        ActivarMenuDialogos();
    }

    // Mueve el cartel del dialogo, para que este visible
    public void ActivarMenuDialogos()
    {

        // The two panels are swapped in the order shown: the secondary panel is hidden first, then
        // the dialogue panel is shown. DesactivarMenuDialogos does the reverse.
        DesactivarInstruccionesSecundarias();
        panelDialogo.SetActive(true);

    }

    // Mueve el cartel del dialogo, para que no este visible
    public void DesactivarMenuDialogos()
    {
        ActivarInstruccionesSecundarias();

        panelDialogo.SetActive(false);
    }

    //Espera por que se coloque una madera en el tablon
    private IEnumerator EsperarRecogerMadera()
    {
        ControladorTurnos controladorTurnos = FindAnyObjectByType<ControladorTurnos>();
        // First waits for an Iniciar run to start, so that the board check below is not met by the
        // state left before any run.
        yield return new WaitUntil(() => controladorTurnos.iniciarCoroutine != null);
        yield return new UnityEngine.WaitUntil(() => controladorTablero.llinea[0].lCasillas[3].gContenido == null && controladorTurnos.iniciarCoroutine == null);
        ActivarInstruccionesSecundarias();
        SiguienteInstruccionesSecundarias();
        print("Se cerro el panel");
        ControladorEntrega controladorEntrega = FindAnyObjectByType<ControladorEntrega>();
        // El objetivo cumplido pasa al siguiente al terminar la ejecucion (cumplioObjetivo ya vuelve
        // a false), por eso se mira iObjetivo.
        yield return new WaitUntil(() => controladorEntrega.iObjetivo > 0);
        ActivarInstruccionesSecundarias();
        SiguienteInstruccionesSecundarias();

        // La ultima pista queda visible hasta que se pasa del dialogo que se muestra ahora.
        int dialogoMostrado = indiceDialogo;
        yield return new WaitUntil(() => indiceDialogo != dialogoMostrado);
        DesactivarInstruccionesSecundarias();


    }


    // Hace que se color algun objeto para explicar que accion mostrar a continuacion
    public void ProcesarAccionEspecial(GestorDialogos.AccionEspecial accion)
    {

        // Restart followed by Kill(false) sends the previous tweens back to their starting values
        // before stopping them, so a shaken object is left at its original scale rather than
        // mid-shake.
        if (animacionActual != null && animacionActual.IsActive())
        {
            animacionActual.Restart(true); // Reinicia la animación desde el principio
            animacionActual.Kill(false);
        }
        animacionActual = DOTween.Sequence();

        ControladorCasilla casilla;
        switch (accion)
        {
            case GestorDialogos.AccionEspecial.SacudirRobot:
                // Asigna a la compañera su primera posicion
                animacionActual.Append(controladorTablero.AsignarObjetoCasilla(robot1, new Vector2(0, 0)));

                // Crea un efecto de eje en el robot
                animacionActual.Append(robot1.transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1, LoopType.Yoyo));
                // Order matters here: the robot gets its next preset list, then the wait for a
                // click on an object starts, then Siguiente is hidden so the player must click to
                // go on.
                ActualizarAcciones(robot1.GetComponent<ControladorRobots>());
                EmpezarSecuencia();
                botonSiguiente.SetActive(false);
                controladorMovimiento.PulsarActivarBotonRobots();
                break;
            case GestorDialogos.AccionEspecial.DestacarCasillas:
                // Every object tagged "Casillas" with a Renderer in its children fades to black
                // and back (2 s each way); the sequence's OnComplete restarts it, so the pulse
                // repeats until the next action kills it.
                GameObject[] casillas = GameObject.FindGameObjectsWithTag("Casillas");
                foreach (GameObject g in casillas)
                {

                    Renderer renderer = g.GetComponentInChildren<Renderer>();
                    if (renderer)
                    {


                        animacionActual.Join(
                                            renderer.material.DOColor(Color.black, 2f)
                                                .SetEase(Ease.Linear)
                                                .SetLoops(2, LoopType.Yoyo))
                                                .OnComplete(() =>
                                                {
                                                    animacionActual.Restart(true);
                                                });
                    }
                    else
                        Debug.Log("No habia renderer");

                }
                break;
            case GestorDialogos.AccionEspecial.Terminar:
                // Muestra el último diálogo y le devuelve al jugador todos los botones e Iniciar; el
                // panel se oculta cuando se pasa de ese diálogo.
                SiguienteDialogo(); // Salta al último dialogo
                controladorMovimiento.PulsarActivarBotones();
                StartCoroutine(EsperarPasarUltimoDialogo());
                botonIniciar.SetActive(true);
                Debug.Log("Diálogo finalizado, panel cerrado.");

                break;
            case GestorDialogos.AccionEspecial.SacudirMesaEntrega:
                // Asigna a la compañera su primera posicion
                ActualizarAcciones(robot1.GetComponent<ControladorRobots>());
                // The partner robot is given its next preset list before the delivery table is
                // moved to (3, 0) and shaken.
                animacionActual.Append(controladorTablero.AsignarObjetoCasilla(mesaEntrega, new Vector2(3, 0)));

                // Crea un efecto de eje en el robot
                animacionActual.Append(mesaEntrega.transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1, LoopType.Yoyo));
                break;
            case GestorDialogos.AccionEspecial.SacudirAccionesPanelIzq:
                ControladorAccionesPanelIzq controladorAccionesPanelIzq = FindAnyObjectByType<ControladorAccionesPanelIzq>();

                // Shakes all left-panel buttons in parallel, then hides Siguiente until
                // EsperarClicPanelIzq sees an action selected.
                for (int i = 0; i < controladorAccionesPanelIzq.funcionesBotones.Count; i++)
                {
                    animacionActual.Join(controladorAccionesPanelIzq.funcionesBotones[i].transform.DOShakeScale(1f, 0.1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1));
                }
                botonSiguiente.SetActive(false);
                StartCoroutine(EsperarClicPanelIzq());


                break;
            case GestorDialogos.AccionEspecial.SacudirAccionesPanelDer:
                ButtonManager bm = robotPrefab.GetComponent<ButtonManager>();

                // Shakes the button of each action already selected in the robot prefab's
                // ButtonManager; with none selected, nothing moves.
                for (int i = 0; i < bm.aAccionesSelec.Count; i++)
                {
                    animacionActual.Join(bm.aAccionesSelec[i].gBoton.transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1));
                }
                break;
            case GestorDialogos.AccionEspecial.SacudirBotonIniciar:
                // Shows the next hint, swaps Siguiente for Iniciar and pulses Iniciar in yellow;
                // the sequence's OnComplete restarts it so the pulse repeats while
                // EsperarClicBotonIniciar waits.
                ActivarInstruccionesSecundarias();
                SiguienteInstruccionesSecundarias();
                botonSiguiente.SetActive(false);
                botonIniciar.SetActive(true);

                animacionActual.Join(botonIniciar.transform.DOShakeScale(1f, 0.5f, 3, 80, true, ShakeRandomnessMode.Full).SetLoops(-1, LoopType.Yoyo));

                animacionActual.Join(botonIniciar.GetComponent<Image>().DOColor(Color.yellow, 2f)
                    .SetEase(Ease.Linear)
                    .SetLoops(2, LoopType.Yoyo)).OnComplete(() =>
                     {
                         animacionActual.Restart(true);
                     });
                StartCoroutine(EsperarClicBotonIniciar());
                break;
            case GestorDialogos.AccionEspecial.MoverMadera:
                casilla = controladorTablero.llinea[0].lCasillas[3];
                // Si no se le agrego nada  
                if (casilla.gContenido == null)
                {
                    print("Si habia cosa");
                    controladorTablero.objetosEnEscena.Add(madera);
                    madera.GetComponent<ControladorObjetos>().indiceCasilla = 3;
                    madera.GetComponent<ControladorObjetos>().indiceLinea = 0;
                    casilla.gContenido = madera;
                    StartCoroutine(EsperarRecogerMadera());
                }
                else
                    print("Ya habia un objeto");

                // The jump ends on the position of gLugar, but both OnComplete and OnKill snap the
                // wood to the cell's own transform. If the sequence is killed by an early advance,
                // the wood still ends where the completed jump would leave it.
                animacionActual.Append(madera.transform.DOJump(casilla.gLugar.transform.position,1f,5,1f,false).SetEase(Ease.Unset).OnComplete(() =>
                {
                    madera.transform.position = casilla.transform.position;
                }).OnKill(() =>
                {
                    madera.transform.position = casilla.transform.position;
                }));
                break;
            case GestorDialogos.AccionEspecial.MostrarRecompensa:
                ControladorRecompensa controladorRecompensa = FindAnyObjectByType<ControladorRecompensa>();
                 controladorRecompensa.panelRecompensas.SetActive(true);
                    // Shows the reward panel with the current objective's rewards and queues each
                    // of those rewards as pending before the index-specific waits below start.
                    controladorRecompensa.AsignarInfoRecompensa(controladorRecompensa.objetivoActual.lRecompensas);
                  for (int i = 0; i < controladorRecompensa.objetivoActual.lRecompensas.Count; i++)
                {
                    controladorRecompensa.OrganizarRecompensasPendientes(controladorRecompensa.objetivoActual.lRecompensas[i]);

                }
                // The branch depends on the index at the time this action runs; any other index
                // only logs, and in every case the dialogue then advances by one.
                if (indiceDialogo == 22)
                {
                    Debug.Log("Se inicio la corrutina EsperarPorObtenerRecompensa");
                    StartCoroutine(EsperarPorObtenerRecompensa(controladorRecompensa));
                }

                else if (indiceDialogo == 31)
                {
                    ActualizarAcciones(robot1.GetComponent<ControladorRobots>());
                    // For this entry the partner gets its next preset list, and the wait is for
                    // the creation table to produce an object, passing materialHacha.
                    StartCoroutine(EsperarCrearObjeto(mesaCrear.GetComponent<ControladorMesas>(), materialHacha));

                    SiguienteInstruccionesSecundarias();
                    ActivarInstruccionesSecundarias();
                }


                else if (indiceDialogo == 35)
                {
                    Debug.Log("Se inicio la corrutina EsperarPorObtenerRecompensa");
                    StartCoroutine(EsperarCerrarPanelRecompensa(controladorRecompensa));
                    SiguienteInstruccionesSecundarias();
                }
                else
                    Debug.Log("no se inicio la corrutina");
                // Reward entries always move straight on to the next entry, whose action then runs
                // as well.
                SiguienteDialogo();
                break;
            case GestorDialogos.AccionEspecial.SacudirPalanca:
                ActualizarAcciones(robot1.GetComponent<ControladorRobots>());
                animacionActual.Append(controladorTablero.AsignarObjetoCasilla(palanca, new Vector2(5, 3)));
                animacionActual.Append(palanca.transform.DOShakeScale(0.5f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1, LoopType.Yoyo));
                SiguienteInstruccionesSecundarias();
                break;
            case GestorDialogos.AccionEspecial.SacudirCajaVerde:

                animacionActual.Append(controladorTablero.AsignarObjetoCasilla(cajaVerde, new Vector2(4, 1)));
                animacionActual.Append(cajaVerde.transform.DOShakeScale(0.5f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1, LoopType.Yoyo));

                break;
            case GestorDialogos.AccionEspecial.SacudirCajaRoja:

                ActualizarAcciones(robot1.GetComponent<ControladorRobots>());
                // The red box is placed through the lever's AgregarCofre at (6, 1) instead of
                // through the board controller used for the other objects.
                animacionActual.Append(palanca.GetComponent<ControladorPalanca>().AgregarCofre(cajaRoja, new Vector2(6, 1)));
                animacionActual.Append(cajaRoja.transform.DOShakeScale(0.5f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1, LoopType.Yoyo));

                break;
            case GestorDialogos.AccionEspecial.SacudirMesaCrear:
                // Dims the dialogue background to 10% opacity so the table can be seen behind it;
                // the shake tween's OnKill puts opacity back to full.
                fondoDialogo.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
                ActualizarAcciones(robot1.GetComponent<ControladorRobots>());
                animacionActual.Append(controladorTablero.AsignarObjetoCasilla(mesaCrear, new Vector2(3, 7)));
                animacionActual.Append(mesaCrear.transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1).OnKill(() =>
                {
                    fondoDialogo.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                }));
                // Waits until the creation table produces an object, then shows the next hint.
                StartCoroutine(EsperarCrearObjeto(mesaCrear.GetComponent<ControladorMesas>(), materialTablon));
                break;
            case GestorDialogos.AccionEspecial.SacudirBotonObjeto:
                StartCoroutine(EsperarApretarClicBotonObjeto());
                break;
            case GestorDialogos.AccionEspecial.SacudirIF:
                StartCoroutine(EsperarActivarPanelIf());
                break;
            case GestorDialogos.AccionEspecial.SacudirCasillaEjemplo:
                animacionActual.Append(casillaEjemplo.transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1));
                break;
            case GestorDialogos.AccionEspecial.SacudirValor:
                StartCoroutine(EsperarSacudirValor());
                break;
            case GestorDialogos.AccionEspecial.SeleccionarCondicion:
                StartCoroutine(EsperarSacudirCondicionCondicional());
                break;
            case GestorDialogos.AccionEspecial.DesplegarBotonAyuda:
                // Advances first and then shows the secondary panel, which leaves both panels
                // visible until one of them is swapped.
                SiguienteDialogo();
                ActivarInstruccionesSecundarias();
                break;
            case GestorDialogos.AccionEspecial.SacudirBotonNoCondicion:
                // Unlike the other shakes, this one has no SetLoops, so it plays once.
                animacionActual.Append(botonNoCondicional.transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full));
                break;
            case GestorDialogos.AccionEspecial.SacudirConfirmar:
                StartCoroutine(EsperarApretarClicConfirmar());
                break;
            case GestorDialogos.AccionEspecial.DesplegarNuevoRobot:
                ActualizarAcciones(robot1.GetComponent<ControladorRobots>());
                StartCoroutine(EsperarApretarClicNuevoRobot());
                SiguienteInstruccionesSecundarias();
                break;
            case GestorDialogos.AccionEspecial.Ninguna:
                break;
            default:
                Debug.LogWarning($"Acción especial {accion} no implementada.");
                break;
        }





    }
    // Espera a que se apete el botón de crear objetos de la mesa, como ser el tablon, hacha, etc
    public IEnumerator EsperarCrearObjeto(ControladorMesas cMesas, Materiales materialObjeto)
    {


        // Once an object appears, the next hint is shown and objetoCreado is reset to null, so a
        // later wait on the same table needs a newly created object.
        yield return new WaitUntil(() => cMesas.objetoCreado != null);

        SiguienteInstruccionesSecundarias();

        cMesas.objetoCreado = null;

    }
    // Espera a que se pase del último diálogo con Siguiente para ocultar el panel; un diálogo de
    // objetivo vuelve a un índice menor y no lo cierra
    private IEnumerator EsperarPasarUltimoDialogo()
    {
        int dialogoMostrado = indiceDialogo;
        yield return new WaitUntil(() => indiceDialogo > dialogoMostrado);
        DesactivarMenuDialogos();
    }
    // Espera a que se apete el botón de nuevo robot
    public IEnumerator EsperarApretarClicNuevoRobot()
    {
        print("Antes de apretar el nuevo Robot");
        botonSiguiente.SetActive(false);
        // The copy is turned red, and all buttons stay disabled while it moves to (6, 0) and is
        // added to the turn controller's objects to move. Robot buttons are enabled only after the
        // placement tween finishes.
        GameObject nuevoRobot = Instantiate(preRobot);
        ControladorRobots crNuevoRobot = nuevoRobot.GetComponent<ControladorRobots>();
        ControladorObjetos cObjetosNuevoRobot = nuevoRobot.GetComponent<ControladorObjetos>();
        crNuevoRobot.CambiarColor(Color.red);
        controladorMovimiento.PulsarDesactivarBotones();
        controladorMovimiento.controladorTurnos.AgregarOtroObjetoMover(cObjetosNuevoRobot);
        Tween t = controladorTablero.AsignarObjetoCasilla(nuevoRobot, new Vector2(6, 0));
        yield return t.WaitForCompletion();
        controladorMovimiento.PulsarActivarBotonRobots();
        t = nuevoRobot.transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1);
        // The shake loops until the player selects this new robot; Restart then Kill sends its
        // scale back to the start before stopping.
        yield return new UnityEngine.WaitUntil(() => controladorMovimiento.cr == crNuevoRobot);
        print("Despues de apretar clic en el nuevo robot");
        SiguienteDialogo();
        botonSiguiente.SetActive(true);
        t.Restart(true);
        t.Kill(false);

    }
    // Espera a que se apete el botón de confirmar accion, en el panel de condiciones 
    public IEnumerator EsperarApretarClicConfirmar()
    {
        print("Antes de apretar");
        // The confirm button shakes and Siguiente stays hidden until the condition menu panel
        // closes.
        Tween t = botonConfirmar.transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1);
        botonSiguiente.SetActive(false);
        yield return new UnityEngine.WaitUntil(() => controladorMovimiento.controladorCondicional.panelMenuCondicion.activeInHierarchy == false);
        print("Despues de apretar");
        SiguienteDialogo();
        botonSiguiente.SetActive(true);
        t.Restart(true);
        t.Kill(false);


    }

    // Espera a que se apete el botón de "Objeto"
    public IEnumerator EsperarApretarClicBotonObjeto()
    {
        ControladorCondicional cCondicional = controladorMovimiento.controladorCondicional;
        // Waits for object selection to start, advances once at that point, then waits for
        // selection to end before checking what was chosen.
        animacionActual.Append(botonObjetoCondicional.transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1));
        botonSiguiente.SetActive(false);
        yield return new UnityEngine.WaitUntil(() => controladorMovimiento.controladorCondicional.coroutineSeleccionObjeto != null);
        Debug.Log("Se apreto clic en el objeto");
        SiguienteDialogo();
        yield return new UnityEngine.WaitUntil(() => cCondicional.coroutineSeleccionObjeto == null);
        // A choice other than casillaEjemplo shakes the wrong object once, clears it, stops the
        // condition step and reopens object selection. The index is then set to 43, so
        // SiguienteDialogo shows entry "44".
        if (cCondicional.gEvaluar != casillaEjemplo)
        {
            print("El objeto que se selecciono no es la casilla");
            yield return cCondicional.gEvaluar.transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full).WaitForCompletion();
            cCondicional.gEvaluar = null;
            StopCoroutine(cCondicional.coroutineSeleccionCondicion);
            cCondicional.condicionConfigurador.DesactivarTodosLosInputs();
            cCondicional.SeleccionarObjeto();
            indiceDialogo = 43;
            SiguienteDialogo();
        }
        else
        {
            print("Se selecciono la casilla");
            SiguienteDialogo();
            botonSiguiente.SetActive(true);

        }
    }
    public IEnumerator EsperarActivarPanelIf()
    {
        botonSiguiente.SetActive(false);
        ControladorAccionesPanelIzq cAPanelIzq = FindAnyObjectByType<ControladorAccionesPanelIzq>();
        // Looks for the left-panel button whose action is an AccionCondicional; when the index is
        // -1 no button is shaken, but the wait for the condition panel still runs.
        int index = cAPanelIzq.funcionesBotones.FindIndex(c => c.accionBase is AccionCondicional);
        if (index != -1)
        {
            animacionActual.Append(cAPanelIzq.funcionesBotones[index].transform.DOShakeScale(1f, 1f, 10, 90, true, ShakeRandomnessMode.Full).SetLoops(-1));
        }
        else
        {
            Debug.Log("No se encontro una accion condicional, el juego va a fallar :c");
        }

        yield return new UnityEngine.WaitUntil(() => controladorMovimiento.controladorCondicional.panelMenuCondicion.activeInHierarchy);
        print("se activo el panel");
        SiguienteDialogo();
        ActivarMenuDialogos();
        botonSiguiente.SetActive(true);
    }
    public IEnumerator EsperarSacudirCondicionCondicional()
    {
        Tween t;
        ControladorCondicional cCondicional = controladorMovimiento.controladorCondicional;
        // Shakes the condition dropdown while selection runs. When it ends, any type other than
        // CasillaLibre stops value selection, reopens condition selection and restarts this
        // coroutine, so the dialogue advances only after CasillaLibre is chosen.
        yield return new UnityEngine.WaitUntil(() => cCondicional.coroutineSeleccionCondicion != null);
        t = cCondicional.dropdown.transform.DOShakeScale(1f, 0.25f, 2, 90, true, ShakeRandomnessMode.Full).SetLoops(-1);
        print("Se inicio condicionCondicional");
        botonSiguiente.SetActive(false);
        yield return new UnityEngine.WaitUntil(() => cCondicional.coroutineSeleccionCondicion == null);
        print("Se termino condicionCondicional");
        t.Restart(true);
        t.Kill(false);
        // The enum values are compared through their string names.
        if (controladorMovimiento.controladorCondicional.condicion.ObtenerTipoCondicion().ToString() != CondicionCasilla.TipoCondicion.CasillaLibre.ToString())
        {
            print("El objeto que se selecciono no es la casilla");
            StopCoroutine(cCondicional.coroutineSeleccionValor);
            cCondicional.coroutineSeleccionValor = null;
            cCondicional.condicionConfigurador.DesactivarTodosLosInputs();
            cCondicional.SeleccionarCondicion();
            cCondicional.seleccionandoCondicion = false;
            // Se vuelve a esperar la nueva eleccion
            StartCoroutine(EsperarSacudirCondicionCondicional());
        }
        else
        {
            print("IGUUALDADDDDDDDDDDD");
            SiguienteDialogo();
        }
    }

    public IEnumerator EsperarSacudirValor()
    {
        Tween t;
        ControladorCondicional cCondicional = controladorMovimiento.controladorCondicional;
        // Works like the condition wait above, but on dropdownBoolean: the check reads the visible
        // text of the selected option, so only an option labelled exactly "True" lets the dialogue
        // advance.
        yield return new UnityEngine.WaitUntil(() => controladorMovimiento.controladorCondicional.coroutineSeleccionValor != null);
        t = cCondicional.condicionConfigurador.dropdownBoolean.transform.DOShakeScale(1f, 0.25f, 2, 90, true, ShakeRandomnessMode.Full).SetLoops(-1);
        print("Se inicio elegirValor");
        yield return new UnityEngine.WaitUntil(() => controladorMovimiento.controladorCondicional.coroutineSeleccionValor == null);
        TMP_Dropdown dropdown = controladorMovimiento.controladorCondicional.condicionConfigurador.dropdownBoolean;
        // Obtenemos el texto actual en base al valor seleccionado
        string textoSeleccionado = dropdown.options[dropdown.value].text;
        t.Restart(true);
        t.Kill(false);
        if (textoSeleccionado != "True")
        {
            print("No se selecciono TRUE");
            cCondicional.SeleccionarValor();
            cCondicional.seleccionandoValor = false;
            // Se vuelve a esperar el nuevo valor
            StartCoroutine(EsperarSacudirValor());
        }
        else
        {
            print("Se termino elegirValor");
            SiguienteDialogo();
        }
    }
    private void MostrarOpciones(List<string> opciones)
    {

    }

    public void SiguienteDialogo()
    {


        // Stops the current highlight in the same way as ProcesarAccionEspecial before moving on.
        // Because MostrarDialogo can trigger another SiguienteDialogo, one call may advance the
        // index more than once.
        if (animacionActual != null && animacionActual.IsActive())
        {
            animacionActual.Restart(true);
            animacionActual.Kill(false);
        }
        indiceDialogo++;
        MostrarDialogo(indiceDialogo.ToString());
    }
}
