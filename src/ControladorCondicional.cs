using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using static AccionBase;
using System;
using System.Collections.Generic;
using System.Reflection;

public class ControladorCondicional : MonoBehaviour
{
    public Camera mainCamera;

    public GameObject panelMenuCondicion;
    public GameObject panelMenuTipoBucle;

    public Button botonSeleccionarObjeto;
    public Button botonSeleccionarCondicion;
    public Button botonSeleccionarValor;
    public TextMeshProUGUI textoEstado;
    public TextMeshProUGUI textoObjSelect;
    public ControladorMovimiento cMovimiento;
    public DropdownCondicionHandler dropdown;

    public ControladorPanelIfDerecho controladorPanelIfDerecho;

    //Esto es para saber si se selecciono o no los diferentes campos
    public bool seleccionandoObjeto = false;
    public bool seleccionandoCondicion = false;
    public bool seleccionandoValor = false;

    // Para guardar al objeto que se le preguntará
    private string objetoSeleccionado;

   


    // variable que controla el clic en confirmar
    public bool bApretoClic = false;

    // Esto es todo de la condición
    public CondicionBase condicion;
    public CondicionConfigurador condicionConfigurador;

    // Esto es todo de la evaluación
    public GameObject gEvaluar;

    public Materiales materialEvaluar;
    public int iEvaluar;
    public bool bEvaluar;


    public AccionBase accionCreada;

    public List<AccionBase> accionesDisponibles = new List<AccionBase>(); // Lista de las acciones que se podran hacer cuando se estén evaluando las condiciones.

    public string tipoBucle;


    // Variables para manejar las corrutinas
    public Coroutine coroutineSeleccionObjeto;
    public Coroutine coroutineSeleccionCondicion;
    public Coroutine coroutineSeleccionValor;

    [SerializeField] private EstadoEdicionCondicional estadoEdicionActual = EstadoEdicionCondicional.Ninguno;
    private AccionCondicional accionCondicionalEnEdicion; // Referencia a la AccionCondicional que se está editando
    private AccionCiclo accionCicloEnEdicion; // Referencia a la AccionCiclo que se está editando

    /// <summary>
    /// Asigna a una variable publica el nombre de tipo de bucle, para luego usarlo para crear la estructura if/while/for
    /// </summary>
    public void AsignarTipoBucle(string bucles)
    {
        tipoBucle = bucles;
    }
    /// <summary>
    /// Esta función basicamente limpia todas las variables que se utilizan en la función condicional.
    /// </summary>
    private void ResetearVariables()
    {
        objetoSeleccionado = "";
        textoObjSelect.text = "Ninguno";

        // The dropdown is left with a single placeholder entry until a new object selection fills
        // it with that condition's options.
        List<string> nombrePlaceholder = new List<string>();
        nombrePlaceholder.Insert(0, "Selecciona un objeto");
        dropdown.dropdown.ClearOptions();
        dropdown.dropdown.AddOptions(nombrePlaceholder);

        seleccionandoObjeto = false;
        seleccionandoCondicion = false;
        seleccionandoValor = false;

        // La condicion confirmada queda solo en la accion creada; aqui sigue una en blanco del mismo tipo
        condicion = (CondicionBase)Activator.CreateInstance(condicion.GetType());
    }



    void Start()
    {
        cMovimiento = FindAnyObjectByType<ControladorMovimiento>();

        // Esto lo hago por scripting en vez de asignarlo manualmente porque, si lo tengo asignado en lo previo, cuando actúa en other pool workspace,
        // Los clicks que estan en esta función no se pueden hacer, por más de que yo los asigne en el único pool que se usa en "Other_Workspace_Blocks"
        botonSeleccionarObjeto.onClick.AddListener(() =>
        {
            SeleccionarObjeto();
        });

        botonSeleccionarCondicion.onClick.AddListener(() =>
        {
            SeleccionarCondicion();
        });

        botonSeleccionarValor.onClick.AddListener(() =>
        {
            SeleccionarValor();
        });

    }

    /// <summary>
    /// Corrutina que fuerza al usuario a que seleccione una opción de tipo de bucle.
    /// </summary>
    public IEnumerator SeleccionTipoBucle(FuncionesBotones fb)
    {
        print("En corrutina de Seleccion de tipo de bucle");
        // Busca el botón confirmar y si se ejecuta cambia el valor de bApretoClic
        panelMenuTipoBucle.SetActive(true);
        cMovimiento.PulsarDesactivarBotones();

        while (!bApretoClic)
        {
            yield return null; // Espera hasta que el usuario confirme
        }

        panelMenuTipoBucle.SetActive(false);

        // The flag is shared with CondicionalIFCorrutina, so it has to go back to false before
        // that coroutine starts; otherwise its wait loop would see the tipo-bucle confirmation and
        // pass straight through without the user confirming the condition.
        bApretoClic = false;

        // Lanza la función para crear la estructura if
        StartCoroutine(CondicionalIFCorrutina(fb, tipoBucle));

    }

    /// <summary>
    /// Corrutina que fuerza al usuario a que seleccione los distintos desplegables del panel condicional (if) y lanza funciones dependiendo del "tipoBloque"
    /// </summary>
    public IEnumerator CondicionalIFCorrutina(FuncionesBotones fb, string tipoBloque)
    {
        panelMenuCondicion.SetActive(true); // activa el panel condicional (if)
        print("En corrutina de if");

        // Busca el botón confirmar y si se ejecuta cambia el valor de bApretoClic
        cMovimiento.PulsarDesactivarBotones();

        while (!bApretoClic)
        {
            yield return null; // Espera hasta que el usuario confirme
        }

        print(condicion);
        print(iEvaluar);

        // The evaluation values are copied onto the condition only after confirmation, so whatever
        // iEvaluar, gEvaluar, bEvaluar and materialEvaluar hold at that moment is what the
        // condition keeps.
        condicion.iEvaluar = iEvaluar;
        condicion.gEvaluar = gEvaluar;
        condicion.bEvaluar = bEvaluar;
        condicion.materialEvaluar = materialEvaluar;
   




        // Busca el controlador de acciones en la escena y le cambia la condición a true, y luego verifica si el valor de agregar va a la izquierda o derecha para llamar esa función
        ControladorAccionesPanelIzq cAcciones = FindAnyObjectByType<ControladorAccionesPanelIzq>();
        cAcciones.bAgregarSiNo = true;
        cAcciones.controladorMovimiento.cr.bDondeAgregarSiNo = true;
        // This has to run before fb.accionBase is assigned, because accionCreada is set inside it.
        LlamarFuncionPorTipoAccion(tipoBloque, cAcciones, cAcciones.controladorMovimiento.cr);

        accionCreada.iCantEnergia = fb.accionBase.iCantEnergia; // El if/ciclo creado cuesta lo mismo que el de la paleta
        fb.accionBase = accionCreada;
        fb.condicionConfirmada = true; //Le asigna a el robot que ya se hizo la condición


        // This only changes the state if an if action was created here at some point; for while
        // and for it can leave the state unchanged.
        EditarAccionesSi(); // Si está verdadero entonces en el panel derecho se va a editar las que son para el caso donde la condición es verdadera


        // This clears the three seleccionando flags, so ComprobarSiListo stays false until object,
        // condition and value are picked again.
        ResetearVariables(); // Llama a resetear variables para tenerlas limpias y no ser mezclada la información

        condicionConfigurador.DesactivarTodosLosInputs(); //Desactiva los inputs que no son necesarios y se estaban usando

       

        print("CR: " + fb.controladorRobots.name);

        fb.controladorRobots.bHabiaAccionCondicional = true; //Esto es para la edicion de instrucciones

        // The flag is reset after the bookkeeping, so the next coroutine waiting on it starts from
        // a clean state.
        bApretoClic = false; // Resetea el valor del bool

        panelMenuCondicion.SetActive(false);  // desactiva el panel de condiciones (desabilita el panel if)
    }

    /// <summary>
    /// Según el información de "tipoBloque", se crea un if/while/for y se le asigna las acciones a los botones de el panel derecho izquierdo y de abajo
    /// </summary>
    private void LlamarFuncionPorTipoAccion(string tipoBloque, ControladorAccionesPanelIzq cAcciones, ControladorRobots cr)
    {

        print("Se intento hacer un " + tipoBloque);
        // Only "if", "while" and "for" build an action. Any other string creates nothing, and
        // accionCreada keeps its previous value.
        if (tipoBloque == "if")
        {
            accionCondicionalEnEdicion = ScriptableObject.CreateInstance<AccionCondicional>();

            AsignarDatosAccion(accionCondicionalEnEdicion, tipoBloque, Acciones.Si);

            accionCondicionalEnEdicion.condicion = condicion;
            accionCreada = accionCondicionalEnEdicion;
            cAcciones.AsignarFuncionClicBotonesIzqCondicional(accionCondicionalEnEdicion, cr);
        }
        else if (tipoBloque == "while" || tipoBloque == "for")
        {
            accionCicloEnEdicion = ScriptableObject.CreateInstance<AccionCiclo>();

            AsignarDatosAccion(accionCicloEnEdicion, tipoBloque, Acciones.Ciclo);

            accionCicloEnEdicion.condicion = condicion;
            accionCreada = accionCicloEnEdicion;
            cAcciones.AsignarFuncionClicBotonesIzqCiclo(accionCicloEnEdicion, cr);
        }
    }

    /// <summary>
    /// Esta función es para cuando se crea un if/while/for, se le asigna un poolObjeto y un sAccion a la accion que se crea luego de aceptar la condicion,
    /// esto es para luego saber que tipo de poolObjeto crear cuando se esta editando la instruccion
    /// </summary>
    private void AsignarDatosAccion(AccionBase accionModificar, string tipoBloque, AccionBase.Acciones tipoAccion)
    {
        accionModificar.accion = tipoAccion;
        accionModificar.sAccion = tipoBloque;
        // Both if and loop actions use the same parent button type for the right panel.
        accionModificar.poolTipoObjeto = PoolBotones.TipoDeObjeto.botonPanelDerechoCondPadre;
    }

    /// <summary>
    /// Esta funciones solo son para cambiar el estado de edición actual del panel condicional.
    /// </summary>
    public void EditarAccionesSi()
    {
        if (accionCondicionalEnEdicion != null)
        {
            estadoEdicionActual = EstadoEdicionCondicional.EditandoAccionesSi;
            textoEstado.text = "Editando lista de acciones para el caso SI.";
        }
    }
    public void EditarAccionesNo()
    {
        if (accionCondicionalEnEdicion != null)
        {
            estadoEdicionActual = EstadoEdicionCondicional.EditandoAccionesNo;
            textoEstado.text = "Editando lista de acciones para el caso NO.";
        }
    }

    private enum EstadoEdicionCondicional
    {
        Ninguno,
        EditandoAccionesSi,
        EditandoAccionesNo
    }

    public void AbrirMenuCondicional()
    {
        panelMenuCondicion.SetActive(true);
        textoEstado.text = "Selecciona un objeto, una condición y un valor.";
    }

    public IEnumerator DetectarObjetoSeleccionado()
    {
        cMovimiento.PulsarDesactivarBotones();

        // A new object choice makes any pending condition or value step stale, so those coroutines
        // are stopped first; otherwise they would keep waiting on the old condition.
        if (coroutineSeleccionCondicion != null)
        {
            StopCoroutine(coroutineSeleccionCondicion);
            coroutineSeleccionCondicion = null;
        }

        if (coroutineSeleccionValor != null)
        {
            StopCoroutine(coroutineSeleccionValor);
            coroutineSeleccionValor = null;

            // The value inputs are only turned off when a value step was actually running.
            condicionConfigurador.DesactivarTodosLosInputs();
        }
        // El objeto nuevo trae una condicion nueva: su condicion y su valor se eligen de nuevo
        seleccionandoCondicion = false;
        seleccionandoValor = false;

        // Guarda el color inicial del botón y su posición
        Color originalButtonColor = botonSeleccionarObjeto.GetComponent<Image>().color;
        Vector3 posicionInicial = botonSeleccionarObjeto.transform.localPosition;

        // Cambia el color del botón a amarillo
        botonSeleccionarObjeto.GetComponent<Image>().color = Color.yellow;

        //Animación para el botón

        var botonShake = botonSeleccionarObjeto.transform.DOShakePosition(1f, 10f, 10).SetLoops(-1);


        bool bEsperandoObjeto = true;

        // Espera hasta que el usuario haga clic en un objeto válido
        while (bEsperandoObjeto)
        {
            // A click only counts on a frame where the ray hits a collider; clicks on empty space
            // are ignored and the loop keeps waiting.
            if (Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    GameObject clickedObject = hit.collider.gameObject;

                    bEsperandoObjeto = false;

                    // The tag alone decides which condition type is created. Every accepted branch
                    // replaces condicion with a new instance, dropping any earlier configuration.
                    if (clickedObject.CompareTag("Player"))
                    {
                        condicion = new CondicionRobot();
                        condicion.gSeleccionado = clickedObject;

                        objetoSeleccionado = "Robot";
                        
                        print("Seleccionaste un Robot");

                    }
                    else if (clickedObject.CompareTag("Casillas"))
                    {
                        condicion = new CondicionCasilla();
                        condicion.gSeleccionado = clickedObject;

                        objetoSeleccionado = "Casilla";
                    
                            print("Seleccionaste una Casilla");

                        
                        
                    }
                    else if (clickedObject.CompareTag("Recolectables"))
                    {
                        condicion = new CondicionRecolectables();
                        condicion.gSeleccionado = clickedObject;

                        objetoSeleccionado = "Recolectable";
                        
                            print("Seleccionaste un Recurso (Árbol o Mena)");

                        

                    }
                    else if (clickedObject.CompareTag("Mesas"))
                    {
                        condicion = new CondicionMesas();
                        condicion.gSeleccionado = clickedObject;
                        objetoSeleccionado = "Mesas";

                    }

                    else
                    {
                        // Clicking an untagged or unknown object keeps the loop running, so the
                        // user has to pick a supported object.
                        bEsperandoObjeto = true;
                        print("Objeto no válido seleccionado.");
                    }
                }
            }
            yield return null; // Espera hasta el siguiente frame
        }

        // Restaurar colores originales
        CambiarColorObjeto(Color.white);
            

        botonShake.Kill();

        botonSeleccionarObjeto.transform.localPosition = posicionInicial;

        botonSeleccionarObjeto.GetComponent<Image>().color = originalButtonColor;

        // gEvaluar follows the clicked object, so a new selection overwrites it before the
        // condition is confirmed.
        gEvaluar = condicion.gSeleccionado;



        // Choosing the object leads straight into the condition dropdown, so the steps chain one
        // after the other instead of waiting for separate button clicks.
        SeleccionarCondicion();

        textoObjSelect.text = objetoSeleccionado;

        cMovimiento.PulsarActivarBotones();

        textoEstado.text = "Seleccionaste el objeto: " + objetoSeleccionado;

        seleccionandoObjeto = true;

        coroutineSeleccionObjeto = null;
    }


    private void CambiarColorObjeto(Color colorCambiar)
    {
        // If the root has no Renderer, the first Renderer among its children is used; if none
        // exists, nothing changes. Reading .material gives this renderer its own material
        // instance.
        if (condicion.gSeleccionado.TryGetComponent(out Renderer renderer))
        {
            print("Habia un renderer");
            renderer.material.color = colorCambiar;
        }
        else
        {
            print("No habia renderer");
            Renderer rendererHijo = condicion.gSeleccionado.GetComponentInChildren<Renderer>();
            
            if (rendererHijo != null)
            {
                rendererHijo.material.color = colorCambiar;
            }
        }
            
    }

    public void SeleccionarObjeto()
    {
        // This guard stops a second click from starting a parallel raycast loop while one is
        // already running.
        if (coroutineSeleccionObjeto == null)
        {
            coroutineSeleccionObjeto = StartCoroutine(DetectarObjetoSeleccionado());
        }
    }

    public IEnumerator ConfigurarCondicion(CondicionBase condicion)
    {
        bool seleccionConfirmada = false;

        // Genera las opciones dinámicamente según el tipo de condición
        Type enumType = condicion.ObtenerTipoEnum();
        dropdown.Inicializar(enumType, (seleccion) =>
        {
            // Asigna el valor seleccionado al campo correspondiente de la condición
            condicion.GetType().GetField("tipoCondicion").SetValue(condicion, seleccion);
            Debug.Log($"Condición seleccionada: {seleccion}");

            // Marca la selección como confirmada
            seleccionConfirmada = true;
        });


        // Esperar hasta que se confirme la selección
        while (!seleccionConfirmada)
        {
            yield return null; // Esperar al siguiente frame
        }

        // The value step starts only after a condition is picked, because the configurator builds
        // its inputs from the condition's current type.
        SeleccionarValor();

        coroutineSeleccionCondicion = null;

        seleccionandoCondicion = true;
        
    }


    public void SeleccionarCondicion()
    {
        // Una espera anterior se detiene: el desplegable ahora solo le responde a la nueva
        if (coroutineSeleccionCondicion != null)
        {
            StopCoroutine(coroutineSeleccionCondicion);
        }
        coroutineSeleccionCondicion = StartCoroutine(ConfigurarCondicion(condicion));
    }
    public void SeleccionarValor()
    {
        if (condicionConfigurador != null)
        {
            print("En el primer if de configurar condicion");
            condicionConfigurador.ConfigurarCondicion(condicion); // Configura el valor dinámicamente
        }

        // The value coroutine only starts when none is stored; the reference is cleared again only
        // when DetectarObjetoSeleccionado stops it.
        if (coroutineSeleccionValor == null)
        {
            coroutineSeleccionValor = StartCoroutine(ConfigurarValor());
        }
    }

    public IEnumerator ConfigurarValor()
    {

        // seleccionandoValor is never set true in this class, so this wait ends only when
        // something outside it sets the flag.
        while (!seleccionandoValor)
        {
            yield return null; // Esperar al siguiente frame
        }
    }




    // Si queres que los dos botones estén si o si presionados antes de que el otro funcione, dejas estas dos funciones y haces que ConfigurarValor() y ConfigurarCondicion()
    // se llamen en la función DetectarObjetoSelecionado() hay que sacarlas de función y llamarlas en una función aparte
    public void CambiarBoolCondicion()
    {
        // Confirmation is ignored until object, condition and value have all been marked as
        // selected.
        if (ComprobarSiListo())
        {
            bApretoClic = true;
        }
    }

    public void CambiarBoolTipoBucle()
    {
        
            // The loop-type confirmation has no readiness check, so it passes with whatever
            // tipoBucle currently holds.
            bApretoClic = true;
        
    }

    // Comprueba si ya se eligió qué acción realizar para pasar a confirmar la condición
    bool ComprobarSiListo()
    {
        if (seleccionandoObjeto && seleccionandoCondicion && seleccionandoValor)
        {
            print("Condición lista. Se va a aplicar la acción.");
            textoEstado.text = "Condición lista. Se va a aplicar la acción.";
            return true;

        }
        return false;
    }


}
