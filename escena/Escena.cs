// Hace el papel del editor y del reproductor de Unity: arma en código la escena que el editor de
// Unity guardaría (objetos, nombres, tags, assets y los enlaces del inspector) y nada más.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lo que la escena deja a mano para los comandos y las pruebas.
/// </summary>
public class ObjetosEscena
{
    // Controladores de la escena
    public ControladorTablero tablero;
    public ControladorMovimiento movimiento;
    public ControladorTurnos turnos;
    public ControladorCondicional condicional;
    public CondicionConfigurador configurador;
    public MenuCreacion menuCreacion;
    public PoolBotones pool;
    public ControladorAccionesPanelIzq accionesPanelIzq;
    public ControladorPanelCondicionalDerecho panelCondicionalDerecho;
    public ControladorPanelIfDerecho panelIfDerecho;
    public CondicionalIF condicionalIF;
    public ControladorEntrega entrega;
    public ControladorRecompensa recompensa;
    public ControladorCrearOpcionesRecetas crearOpcionesRecetas;
    public ControladorInventarioObjetosMesa inventarioObjetosMesa;
    public GestorDialogos gestorDialogos;
    public ControladorDialogos dialogos;
    public ControladorPanelDer panelDer;

    // Objetos del tablero
    public GameObject robot;
    public GameObject preRobot;
    public GameObject mesaEntrega;
    public GameObject palanca;
    public GameObject cajaVerde;
    public GameObject cajaRoja;
    public GameObject mesaCrear;
    public GameObject madera;
    public GameObject arbol;
    public GameObject mena;
    public GameObject hacha;
    public GameObject pico;
    public GameObject roca;
    public GameObject pieza;

    // Interfaz
    public TextMeshProUGUI textoEnergia;
    public Transform panelAcciones;
    public Transform contenidoPrograma;
    public GameObject panelDialogo;
    public GameObject botonSiguiente;
    public GameObject botonIniciar;
    public GameObject botonAyuda;
    public GameObject menuInstrucciones;
    public GameObject panelCondicion;
    public GameObject botonConfirmarCondicion;
    public GameObject panelTipoBucle;
    public GameObject panelInfoIf;
    public GameObject panelBotonesSiNo;
    public GameObject panelCreacion;
    public GameObject panelInventarioMesa;
    public GameObject panelObjetivos;
    public TextMeshProUGUI textoObjetivo;
    public GameObject panelRecompensas;
    public GameObject panelIF;
    /// <summary>
    /// The robot's two inventory slots built in Armar. The crafting table's slots are not added
    /// here.
    /// </summary>
    public List<ControladorVariables> espaciosRobot = new List<ControladorVariables>();

    // Assets
    public Dictionary<string, Materiales> materiales = new Dictionary<string, Materiales>();
    /// <summary>
    /// Keyed by the label that is also stored in sAccion; Lista and the tutorial label arrays look
    /// actions up by it.
    /// </summary>
    public Dictionary<string, AccionBase> acciones = new Dictionary<string, AccionBase>();
    public List<Recetas> recetas = new List<Recetas>();
    public List<Objetivo> objetivos = new List<Objetivo>();
    public ListaAcciones listaCompleta;
    public Robots datosRobot;

    /// <summary>
    /// Takes the line first, then the cell, both zero-based; out-of-range indices throw from the
    /// list indexer.
    /// </summary>
    public ControladorCasilla Casilla(int linea, int casilla) => tablero.llinea[linea].lCasillas[casilla];
}

/// <summary>
/// Arma la escena. Construir empieza de cero (Host.Reset), arma todo y devuelve la partida lista
/// para recibir comandos.
/// </summary>
public static class Escena
{
    /// <summary>
    /// 7 lines of 8 cells give 56 cells, with line indices 0 to 6 and cell indices 0 to 7.
    /// </summary>
    public const int Lineas = 7;
    public const int CasillasPorLinea = 8;
    // Energía que recibe cada robot por ejecución (Robots.attack)
    public const int EnergiaRobot = 20;

    /// <summary>
    /// Olvida la escena anterior, arma una nueva que empieza en el diálogo indicado y juega los
    /// primeros cuadros (los Start). silencio apaga los Debug.Log de los scripts.
    /// </summary>
    public static Partida Construir(int indiceDialogo = 1, bool silencio = true)
    {
        // Runs before Armar, so every object and asset that Armar creates comes after the reset.
        Host.Reset();
        Host.Quiet = silencio;
        ObjetosEscena e = Armar(indiceDialogo);
        Partida partida = new Partida(e);
        // Plays the first settle batch so the Start methods have run before the first command
        // arrives.
        partida.Asentar();
        return partida;
    }

    #region AYUDANTES

    private static GameObject Nuevo(string nombre, Transform padre = null, string tag = null)
    {
        GameObject go = new GameObject(nombre);
        // Passing false keeps the new object's local position relative to its parent.
        if (padre != null) go.transform.SetParent(padre, false);
        if (tag != null) go.tag = tag;
        return go;
    }

    private static GameObject Oculto(string nombre, Transform padre)
    {
        GameObject go = Nuevo(nombre, padre);
        // Deactivated right away, so the object and its children are inactive in the hierarchy.
        // Name search, BotonesDe and elegir ignore them until a script activates the object.
        go.SetActive(false);
        return go;
    }

    private static TextMeshProUGUI Texto(string nombre, Transform padre, string texto)
    {
        TextMeshProUGUI t = Nuevo(nombre, padre).AddComponent<TextMeshProUGUI>();
        t.text = texto;
        return t;
    }

    // Un botón de la interfaz: Button, su Image y una etiqueta hija
    private static Button Boton(string nombre, Transform padre, string etiqueta)
    {
        GameObject go = Nuevo(nombre, padre);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        // The label is a child named "Etiqueta" that holds the text; name commands can match a
        // button by this text as well as by its object name.
        Texto("Etiqueta", go.transform, etiqueta);
        return b;
    }

    private static TMP_Dropdown Desplegable(string nombre, Transform padre)
    {
        return Nuevo(nombre, padre).AddComponent<TMP_Dropdown>();
    }

    // Sprite en blanco que ocupa el lugar de la imagen
    private static Sprite Imagen(string nombre)
    {
        return new Sprite { name = nombre };
    }

    private static void Prefab(string nombre, GameObject go)
    {
        // Assets are registered under "Prefabs/" plus the object name, so prefab names must differ
        // to get separate keys.
        Host.RegisterAsset("Prefabs/" + nombre, go);
    }

    // Pone un objeto sobre su casilla, como quedaría ubicado en el editor
    private static void Ubicar(ObjetosEscena e, GameObject obj, int linea, int casilla)
    {
        ControladorCasilla c = e.Casilla(linea, casilla);
        // Copies the position of the cell's Lugar child, which sits 0.5 above the cell, so an
        // object on cell (3,0) ends up at (3, 0.5, 0).
        obj.transform.position = c.gLugar.transform.position;
        // The object must carry a ControladorObjetos (ObjetoTablero adds one); without it the next
        // lines throw.
        ControladorObjetos co = obj.GetComponent<ControladorObjetos>();
        co.indiceLinea = linea;
        co.indiceCasilla = casilla;
        // The cell records the object as its content, which is what the tablero command clicks
        // instead of the cell.
        c.gContenido = obj;
    }

    // Objeto del tablero con su material y su collider
    private static GameObject ObjetoTablero(string nombre, Materiales material, string tag = null)
    {
        // No parent is given, so board objects sit at the scene root rather than under their cell.
        GameObject go = Nuevo(nombre, null, tag);
        go.AddComponent<ControladorObjetos>().materiales = material;
        // The Collider is what lets a name command find this object on the board.
        go.AddComponent<Collider>();
        return go;
    }

    #endregion

    #region ASSETS

    private static Materiales Material(ObjetosEscena e, string nombre, Materiales.Objetos objeto, Materiales.Tipos tipos)
    {
        // Each material is a new ScriptableObject whose name and nombreObjeto are both the given
        // name. It is stored in e.materiales under that name, replacing any earlier entry with the
        // same name.
        Materiales m = ScriptableObject.CreateInstance<Materiales>();
        m.name = nombre;
        m.nombreObjeto = nombre;
        m.objeto = objeto;
        m.tipos = tipos;
        // A sprite with the same name; Espacio reuses the sprite of "?" as its placeholder image.
        m.materialSprite = Imagen(nombre);
        e.materiales[nombre] = m;
        return m;
    }

    // Los materiales que se llevan, se entregan y se crean; cada uno con su prefab
    private static void CrearMateriales(ObjetosEscena e)
    {
        (string nombre, Materiales.Objetos objeto, Materiales.Tipos tipos)[] tipos =
        {
            ("Leña", Materiales.Objetos.Leña, Materiales.Tipos.Material),
            ("Roca", Materiales.Objetos.Roca, Materiales.Tipos.Material),
            ("Metal", Materiales.Objetos.Metal, Materiales.Tipos.Material),
            ("Tablon", Materiales.Objetos.Tablon, Materiales.Tipos.Material),
            ("Losa", Materiales.Objetos.Losa, Materiales.Tipos.Material),
            ("Hacha", Materiales.Objetos.Hacha, Materiales.Tipos.Herramientas),
            ("Pico", Materiales.Objetos.Pico, Materiales.Tipos.Herramientas),
        };
        // For each carried material: it is registered as asset "Materiales/<name>", given a board
        // object built like the others as its prefab (registered as "Prefabs/<name>"), and linked
        // back through materialPrefab. Receta and ArmarRecolectable read that link.
        foreach (var (nombre, objeto, tipo) in tipos)
        {
            Materiales m = Material(e, nombre, objeto, tipo);
            Host.RegisterAsset("Materiales/" + nombre, m);
            GameObject prefab = ObjetoTablero(nombre, m);
            Prefab(nombre, prefab);
            m.materialPrefab = prefab;
        }

        // Los que no se llevan: robots, mesas, cofres, la entrega, la palanca, árboles y menas
        Materiales robot = Material(e, "Robot", Materiales.Objetos.Leña, Materiales.Tipos.Rotobs);
        robot.tipo = 1;
        robot.velocidad = 4;
        Material(e, "Entrega", Materiales.Objetos.Leña, Materiales.Tipos.Entrega);
        Material(e, "Mesa", Materiales.Objetos.Leña, Materiales.Tipos.Mesas);
        Material(e, "Cofre", Materiales.Objetos.Leña, Materiales.Tipos.Cofre);
        Material(e, "Palanca", Materiales.Objetos.Leña, Materiales.Tipos.Palanca);
        // vida sets how many Vida markers ArmarRecolectable builds: 3 each for the tree and the
        // ore.
        Material(e, "Arbol", Materiales.Objetos.Leña, Materiales.Tipos.Recolectables).vida = 3;
        Material(e, "Mena", Materiales.Objetos.Roca, Materiales.Tipos.Recolectables).vida = 3;
        Material(e, "Pieza", Materiales.Objetos.Leña, Materiales.Tipos.Cintas).velocidad = 4;
        // "?" fills the empty inventory slots that Espacio builds.
        Material(e, "?", Materiales.Objetos.Leña, Materiales.Tipos.Material);
    }

    private static Recetas Receta(ObjetosEscena e, string resultado, params string[] necesarios)
    {
        // Needs CrearMateriales to have run: the result and every ingredient are looked up in
        // e.materiales.
        Recetas r = ScriptableObject.CreateInstance<Recetas>();
        r.name = resultado;
        r.nombreReceta = resultado;
        r.material = e.materiales[resultado];
        // Each ingredient adds one entry to both lists, so repeated names count separately: the
        // Losa recipe holds Roca twice.
        foreach (string n in necesarios)
        {
            r.lObjetos.Add(e.materiales[n].objeto);
            r.lMateriales.Add(e.materiales[n]);
        }
        r.recetaSprite = Imagen(resultado);
        // Takes the prefab of the result material, and only carried materials have one; all three
        // results here are carried.
        r.resultadoPrefab = e.materiales[resultado].materialPrefab;
        e.recetas.Add(r);
        return r;
    }

    private static void CrearRecetas(ObjetosEscena e)
    {
        // Three recipes, kept in this order when both recipe menus copy e.recetas: Tablon from
        // Leña, Hacha from Tablon and Leña, Losa from two Roca.
        Receta(e, "Tablon", "Leña");
        Receta(e, "Hacha", "Tablon", "Leña");
        Receta(e, "Losa", "Roca", "Roca");
    }

    private static T Accion<T>(ObjetosEscena e, string etiqueta, AccionBase.Acciones accion, int costo) where T : AccionBase
    {
        // Creates the subclass given by T, then sets the fields every action shares; callers set
        // the fields specific to that subclass on the returned object.
        T a = ScriptableObject.CreateInstance<T>();
        a.name = etiqueta;
        a.sAccion = etiqueta;
        a.accion = accion;
        // Every action uses the pool's botonAccion type.
        a.poolTipoObjeto = PoolBotones.TipoDeObjeto.botonAccion;
        a.iCantEnergia = costo;
        // Stored under its label; a repeated label would replace the earlier action.
        e.acciones[etiqueta] = a;
        return a;
    }

    private static void Mover(ObjetosEscena e, string etiqueta, ControladorMovimiento.DireccionMovimiento direccion)
    {
        // The generic helper returns the typed action, so the direction can be set on it directly.
        Accion<AccionMover>(e, etiqueta, AccionBase.Acciones.Mover, 1).direccion = direccion;
    }

    private static void Interactuar(ObjetosEscena e, string etiqueta, AccionBase.Acciones accion, ControladorMovimiento.Instruccion instruccion, int costo)
    {
        Accion<AccionInteractuar>(e, etiqueta, accion, costo).instruccion = instruccion;
    }

    // Las acciones de la paleta; todas cuestan 1 de energía
    private static void CrearAcciones(ObjetosEscena e)
    {
        Mover(e, "Arriba", ControladorMovimiento.DireccionMovimiento.Arriba);
        Mover(e, "Abajo", ControladorMovimiento.DireccionMovimiento.Abajo);
        Mover(e, "Izquierda", ControladorMovimiento.DireccionMovimiento.Izquierda);
        Mover(e, "Derecha", ControladorMovimiento.DireccionMovimiento.Derecha);
        // Rotations are AccionRotar objects with their own enum entries. Si and Ciclo below get
        // only the shared fields.
        Accion<AccionRotar>(e, "Girar izq", AccionBase.Acciones.RotarIzq, 1).direccion = ControladorMovimiento.DireccionMovimiento.RotIzq;
        Accion<AccionRotar>(e, "Girar der", AccionBase.Acciones.RotarDer, 1).direccion = ControladorMovimiento.DireccionMovimiento.RotDer;
        Interactuar(e, "Tomar", AccionBase.Acciones.Tomar, ControladorMovimiento.Instruccion.Tomar, 1);
        Interactuar(e, "Dejar", AccionBase.Acciones.Dejar, ControladorMovimiento.Instruccion.Dejar, 1);
        Interactuar(e, "Pulsar", AccionBase.Acciones.Pulsar, ControladorMovimiento.Instruccion.Pulsar, 1);
        Interactuar(e, "Crear", AccionBase.Acciones.Crear, ControladorMovimiento.Instruccion.Crear, 1);
        Accion<AccionCondicional>(e, "Si", AccionBase.Acciones.Si, 1);
        Accion<AccionCiclo>(e, "Ciclo", AccionBase.Acciones.Ciclo, 1);
        Interactuar(e, "Talar", AccionBase.Acciones.Talar, ControladorMovimiento.Instruccion.Talar, 1);
        Interactuar(e, "Minar", AccionBase.Acciones.Minar, ControladorMovimiento.Instruccion.Minar, 1);
    }

    private static ListaAcciones Lista(ObjetosEscena e, string nombre, params string[] etiquetas)
    {
        ListaAcciones l = ScriptableObject.CreateInstance<ListaAcciones>();
        l.name = nombre;
        // Each label must already be in e.acciones. The list keeps the labels' order.
        foreach (string et in etiquetas) l.accionesPorDefecto.Add(e.acciones[et]);
        return l;
    }

    private static Objetivo NuevoObjetivo(ObjetosEscena e, int indiceDialogo, (string, int)[] necesarios, (string, int)[] recompensas)
    {
        Objetivo o = ScriptableObject.CreateInstance<Objetivo>();
        // Numbered from the count before adding, so the first objective is "Objetivo 1" and the
        // fourth is "Objetivo 4".
        o.name = "Objetivo " + (e.objetivos.Count + 1);
        o.indiceDialogo = indiceDialogo;
        // Each pair is a material name and an amount. Required materials and rewards go into
        // separate lists.
        foreach (var (m, c) in necesarios)
            o.materialesNecesarios.Add(new Objetivo.MaterialNecesario { material = e.materiales[m], cantidadRequerida = c });
        foreach (var (m, c) in recompensas)
            o.lRecompensas.Add(new Objetivo.Recompensa { material = e.materiales[m], cantidadDada = c });
        e.objetivos.Add(o);
        return o;
    }

    #endregion

    #region DATOS_DEL_TUTORIAL

    // Los datos que el tutorial (src/Resources/dialogos.csv) necesita de la escena

    private static readonly string[] Todas = { "Arriba", "Abajo", "Izquierda", "Derecha", "Girar izq", "Girar der", "Tomar", "Dejar",
        "Pulsar", "Crear", "Si", "Ciclo", "Talar", "Minar" };
    /// <summary>
    /// Label arrays that Mas combines into the tutorial lists. Todas holds all 14 labels that
    /// CrearAcciones creates.
    /// </summary>
    private static readonly string[] Movimientos = { "Arriba", "Abajo", "Izquierda", "Derecha" };
    private static readonly string[] Basicas = { "Arriba", "Abajo", "Izquierda", "Derecha", "Girar izq", "Girar der", "Tomar", "Dejar" };

    private static string[] Mas(string[] lista, params string[] otras)
    {
        // Copies the base array, so Basicas itself is never changed; Mas(Basicas, "Pulsar") has 9
        // labels.
        List<string> l = new List<string>(lista);
        l.AddRange(otras);
        return l.ToArray();
    }

    // Una ListaAcciones distinta por cada llamada a ControladorDialogos.ActualizarAcciones, en orden
    // (diálogos 2, 5, 23, 25, 31, 32 y 48)
    private static List<ListaAcciones> ListasTutorial(ObjetosEscena e)
    {
        // conPulsar has 9 labels and conCrear 10. Tutorial 6 adds Si for 11, and Tutorial 7 uses
        // all 14.
        string[] conPulsar = Mas(Basicas, "Pulsar");
        string[] conCrear = Mas(conPulsar, "Crear");
        // The position of each list matters, since the dialogs take them in order. Tutorials 3 and
        // 4 hold the same labels but are separate objects.
        return new List<ListaAcciones>
        {
            Lista(e, "Tutorial 1", Movimientos),
            Lista(e, "Tutorial 2", Basicas),
            Lista(e, "Tutorial 3", conPulsar),
            Lista(e, "Tutorial 4", conPulsar),
            Lista(e, "Tutorial 5", conCrear),
            Lista(e, "Tutorial 6", Mas(conCrear, "Si")),
            Lista(e, "Tutorial 7", Todas),
        };
    }

    // Una pista por cada llamada a ControladorDialogos.SiguienteInstruccionesSecundarias, en orden
    private static List<string> PistasTutorial()
    {
        // Twelve hints, taken by position in the same way as the lists above.
        return new List<string>
        {
            "Pulsa Iniciar para que el robot haga su lista.",
            "El robot tiene la leña. Llévala a la entrega.",
            "¡Objetivo cumplido! Pulsa Siguiente.",
            "Ponte frente a la palanca y usa Pulsar.",
            "Pulsa Iniciar.",
            "¡Tomaste la recompensa! Entrega una leña.",
            "Con Crear, la mesa hace un tablón.",
            "Pulsa Iniciar.",
            "¡Creaste un tablón! Llévalo a la entrega.",
            "Cierra la ventana de recompensas.",
            "Toca el robot rojo.",
            "Sigue jugando: arma listas y pulsa Iniciar.",
        };
    }

    // Los objetivos: uno más que las etapas que se pueden cumplir; el último pide algo que el
    // tablero no da
    private static void CrearObjetivos(ObjetosEscena e)
    {
        // Each call gives a dialog index, the required material and amount, and the reward
        // material and amount. The first three ask for one Leña or one Tablon and give two Leña.
        // The last asks for Metal, which no recipe makes and no recollectable drops.
        NuevoObjetivo(e, 0, new[] { ("Leña", 1) }, new[] { ("Leña", 2) });
        NuevoObjetivo(e, 21, new[] { ("Leña", 1) }, new[] { ("Leña", 2) });
        NuevoObjetivo(e, 30, new[] { ("Tablon", 1) }, new[] { ("Leña", 2) });
        NuevoObjetivo(e, 34, new[] { ("Metal", 1) }, new[] { ("Metal", 1) });
    }

    #endregion

    #region ESCENA

    /// <summary>
    /// Arma la escena sin jugar ningún cuadro. Los componentes se crean en el orden en que sus
    /// Start tienen que correr: ControladorDialogos último, GestorDialogos justo antes.
    /// </summary>
    public static ObjetosEscena Armar(int indiceDialogo)
    {
        // Assets come first in dependency order: materials and their prefabs before recipes,
        // actions before lists, and all of them before any component that references them.
        ObjetosEscena e = new ObjetosEscena();

        CrearMateriales(e);
        CrearRecetas(e);
        CrearAcciones(e);
        e.listaCompleta = Lista(e, "Todas", Todas);
        CrearObjetivos(e);
        // Shared robot data; both robots take their starting energy from attack.
        e.datosRobot = ScriptableObject.CreateInstance<Robots>();
        e.datosRobot.name = "Robot";
        e.datosRobot.attack = EnergiaRobot;

        GameObject camara = Nuevo("Main Camera");
        // The camera is handed to the condition controller in ArmarPanelCondicion.
        Camera cam = camara.AddComponent<Camera>();

        GameObject canvas = Nuevo("Canvas");
        Transform c = canvas.transform;

        // Energía
        e.textoEnergia = Texto("TextoEnergia", c, "Energía");

        // Paleta (panel izquierdo)
        GameObject panelIzq = Nuevo("PanelIzq", c);
        // The palette container; the paleta command numbers its active button children.
        e.panelAcciones = Nuevo("PanelContentIzqAcc", panelIzq.transform).transform;

        // Panel derecho: inventario del robot (Variables) y su programa (Acciones)
        GameObject panelDer = Nuevo("PanelDer", c);
        GameObject variables = Nuevo("Variables", panelDer.transform);
        // Two slots tagged CantVariables, kept in espaciosRobot.
        for (int i = 1; i <= 2; i++)
            e.espaciosRobot.Add(Espacio(e, "Espacio " + i, variables.transform, "CantVariables"));
        e.panelDer = panelDer.AddComponent<ControladorPanelDer>();
        GameObject acciones = Nuevo("Acciones", panelDer.transform);
        // The program container that the programa command numbers.
        e.contenidoPrograma = Nuevo("PanelContentDerAcc", acciones.transform).transform;

        // Botones Si y No para elegir la rama del if o el cuerpo del ciclo
        e.panelBotonesSiNo = Oculto("PanelBotonesSiNo", c);
        Boton("Si", e.panelBotonesSiNo.transform, "Si");
        // Only the No button is kept, and it is handed to the dialogs at the end of Armar.
        Button botonNo = Boton("No", e.panelBotonesSiNo.transform, "No");

        // Botones sueltos
        Button botonIniciar = Boton("Iniciar", c, "Iniciar");
        e.botonIniciar = botonIniciar.gameObject;
        // Oculto hasta que el tutorial lo muestra (SacudirBotonIniciar, Terminar)
        e.botonIniciar.SetActive(false);
        Button botonAyuda = Boton("Ayuda", c, "Ayuda");
        e.botonAyuda = botonAyuda.gameObject;
        // Parent for the pooled buttons; it is assigned to the pool below.
        GameObject contenedorPool = Nuevo("ContenedorPool", c);

        // Tablero
        e.tablero = Nuevo("ControladorTablero").AddComponent<ControladorTablero>();
        // Cell (l,k) is placed at (l, 0, k) and named "Casilla l,k", and its indices match, so
        // commands, Ubicar and the positions all use the same coordinates.
        for (int l = 0; l < Lineas; l++)
        {
            Linea linea = Nuevo("Linea " + l, e.tablero.transform).AddComponent<Linea>();
            e.tablero.llinea.Add(linea);
            for (int k = 0; k < CasillasPorLinea; k++)
            {
                GameObject gc = Nuevo("Casilla " + l + "," + k, linea.transform, "Casillas");
                gc.transform.position = new Vector3(l, 0, k);
                ControladorCasilla cc = gc.AddComponent<ControladorCasilla>();
                // Every cell gets a Collider and a Renderer and is tagged Casillas.
                gc.AddComponent<Collider>();
                gc.AddComponent<Renderer>();
                GameObject lugar = Nuevo("Lugar", gc.transform);
                lugar.transform.localPosition = new Vector3(0, 0.5f, 0);
                cc.gLugar = lugar;
                cc.indiceLinea = l;
                cc.indiceCasilla = k;
                linea.lCasillas.Add(cc);
            }
        }

        // Pool de botones, con un prefab por tipo
        e.pool = Nuevo("PoolBotones").AddComponent<PoolBotones>();
        e.pool.contenedor = contenedorPool.transform;
        // Four pool types with 20 initial buttons each. The child and normal types get a click
        // listener bound to their delete method; the others get none.
        AgregarPool(e.pool, PoolBotones.TipoDeObjeto.botonAccion, "BotonAccion", null);
        AgregarPool(e.pool, PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo, "BotonHijo", "EliminarBotonCondHijo");
        AgregarPool(e.pool, PoolBotones.TipoDeObjeto.botonPanelDerechoCondPadre, "BotonPadre", null);
        AgregarPool(e.pool, PoolBotones.TipoDeObjeto.botonPanelDerechoCondNormal, "BotonNormal", "EliminarBoton");

        e.movimiento = Nuevo("ControladorMovimiento").AddComponent<ControladorMovimiento>();
        // Must match Lineas, the number of lines built above.
        e.movimiento.cantLineas = Lineas;

        e.accionesPanelIzq = Nuevo("ControladorAccionesPanelIzq").AddComponent<ControladorAccionesPanelIzq>();
        e.accionesPanelIzq.panelAcciones = e.panelAcciones;

        e.panelCondicionalDerecho = Nuevo("ControladorPanelCondicionalDerecho").AddComponent<ControladorPanelCondicionalDerecho>();
        e.panelCondicionalDerecho.panelBotones = e.panelBotonesSiNo;

        // Panel de información del if
        e.panelIfDerecho = Nuevo("ControladorPanelIfDerecho").AddComponent<ControladorPanelIfDerecho>();
        e.panelInfoIf = Oculto("PanelInfoIf", c);
        e.panelIfDerecho.panelMenuIfInfo = e.panelInfoIf;
        e.panelIfDerecho.textoCasillaObjeto = Texto("TextoObjeto", e.panelInfoIf.transform, "");
        e.panelIfDerecho.textoCasillaCondicion = Texto("TextoCondicion", e.panelInfoIf.transform, "");
        e.panelIfDerecho.textoCasillaValor = Texto("TextoValor", e.panelInfoIf.transform, "");
        // Listeners are persistent, bound by target and method name, in the way the inspector
        // stores them.
        Boton("Eliminar", e.panelInfoIf.transform, "Eliminar").onClick.AddPersistentListener(e.panelIfDerecho, "BotonEliminarPanelIf");
        Boton("Confirmar", e.panelInfoIf.transform, "Confirmar").onClick.AddPersistentListener(e.panelIfDerecho, "BotonConfirmarPanelIf");

        // Panel de la condición (if y ciclo) y panel del tipo de ciclo
        GameObject goCondicional = Nuevo("ControladorCondicional");
        e.condicional = goCondicional.AddComponent<ControladorCondicional>();
        e.configurador = goCondicional.AddComponent<CondicionConfigurador>();
        ArmarPanelCondicion(e, c, cam);

        // Menú de recetas del botón Crear
        e.menuCreacion = Nuevo("MenuCreacion").AddComponent<MenuCreacion>();
        e.panelCreacion = Oculto("PanelCreacion", c);
        GameObject contenidoCreacion = Nuevo("ContenidoOpciones", e.panelCreacion.transform);
        // Cancel is bound to PararCorrutina on the menu controller.
        Boton("Cancelar", e.panelCreacion.transform, "Cancelar").onClick.AddPersistentListener(e.menuCreacion, "PararCorrutina");
        // One option prefab serves both the Crear menu and the table panel.
        GameObject preOpcion = PrefabOpcionReceta();
        e.menuCreacion.panelGeneral = e.panelCreacion;
        // Both recipe menus receive the same three recipes in the same order.
        e.menuCreacion.recetas.AddRange(e.recetas);
        e.menuCreacion.prefabsOpcionesCreacion = preOpcion;
        e.menuCreacion.contentOpciones = contenidoCreacion;

        // Panel de la mesa: su inventario y sus recetas
        e.panelInventarioMesa = Oculto("PanelInventarioMesa", c);
        GameObject inventarioMesa = Nuevo("InventarioMesa", e.panelInventarioMesa.transform);
        // Two untagged slots for the table; they are not added to espaciosRobot.
        for (int i = 1; i <= 2; i++) Espacio(e, "Espacio " + i, inventarioMesa.transform, null);
        e.inventarioObjetosMesa = inventarioMesa.AddComponent<ControladorInventarioObjetosMesa>();
        GameObject contenidoRecetas = Nuevo("ContenidoRecetas", e.panelInventarioMesa.transform);
        e.crearOpcionesRecetas = e.panelInventarioMesa.AddComponent<ControladorCrearOpcionesRecetas>();
        e.crearOpcionesRecetas.recetas.AddRange(e.recetas);
        e.crearOpcionesRecetas.prefabsOpcionesCreacion = preOpcion;
        e.crearOpcionesRecetas.contentOpciones = contenidoRecetas;
        // Closing calls SetActive(false) on the table panel itself.
        Boton("Cerrar", e.panelInventarioMesa.transform, "Cerrar").onClick.AddPersistentListener(e.panelInventarioMesa, "SetActive", false);

        // Panel del if viejo (CondicionalIF)
        e.condicionalIF = Nuevo("CondicionalIF").AddComponent<CondicionalIF>();
        e.panelIF = Oculto("PanelIF", c);
        e.condicionalIF.panel = e.panelIF;

        // Objetivos, casas y recompensas
        e.textoObjetivo = Texto("TextoObjetivo", c, "Objetivo:");
        e.panelObjetivos = Nuevo("PanelObjetivos", c);
        GameObject infoCasas = Nuevo("InfoCasas", c);
        e.entrega = Nuevo("ControladorEntrega").AddComponent<ControladorEntrega>();
        e.entrega.panelObjetivos = e.panelObjetivos;
        e.entrega.preObjetivo = PrefabFilaObjetivo();
        e.entrega.objetivos.AddRange(e.objetivos);
        e.entrega.infoCasas = infoCasas;
        e.entrega.textoObjetivo = e.textoObjetivo;
        // Three house prefabs, "Casa etapa 1" to "Casa etapa 3", added in stage order.
        for (int i = 1; i <= 3; i++)
        {
            GameObject casa = Nuevo("Casa etapa " + i);
            Prefab(casa.name, casa);
            e.entrega.procesoCasas.Add(casa);
        }
        e.recompensa = Nuevo("ControladorRecompensa").AddComponent<ControladorRecompensa>();
        e.panelRecompensas = Oculto("PanelRecompensas", c);
        // Same closing pattern as the table panel, applied to the rewards panel.
        Boton("Cerrar", e.panelRecompensas.transform, "Cerrar").onClick.AddPersistentListener(e.panelRecompensas, "SetActive", false);
        e.recompensa.panelRecompensas = e.panelRecompensas;
        e.recompensa.controladorEntrega = e.entrega;

        // These links need recompensa, condicionalIF and accionesPanelIzq, which are all created
        // above.
        e.movimiento.controladorRecompensa = e.recompensa;
        e.movimiento.condicionalIF = e.condicionalIF;
        e.movimiento.cAcciones = e.accionesPanelIzq;

        // Turnos y el botón Iniciar
        e.turnos = Nuevo("ControladorTurnos").AddComponent<ControladorTurnos>();
        e.turnos.controladorMovimiento = e.movimiento;
        // Iniciar starts the turns; Partida.Asentar keeps playing while turnos holds its
        // coroutine.
        botonIniciar.onClick.AddPersistentListener(e.turnos, "IniciarMovimiento");

        // Objetos del tablero
        ArmarObjetosTablero(e);
        // Only the main robot is in objsMover; RobotRojo is not.
        e.turnos.objsMover.Add(e.robot.GetComponent<ControladorObjetos>());

        // Diálogos: GestorDialogos antes que ControladorDialogos, y los dos al final
        ArmarDialogos(e, c, indiceDialogo);
        // Wired after ArmarDialogos because its target, e.dialogos, only exists from then on.
        botonAyuda.onClick.AddPersistentListener(e.dialogos, "ActivarInstruccionesSecundarias");
        e.dialogos.botonNoCondicional = botonNo.gameObject;
        return e;
    }

    // Espacio del inventario: imagen del material y cantMaxObj marcas
    private static ControladorVariables Espacio(ObjetosEscena e, string nombre, Transform padre, string tag)
    {
        // Table slots pass a null tag, so Nuevo leaves the default tag in place.
        GameObject go = Nuevo(nombre, padre, tag);
        Image imagen = Nuevo("Imagen", go.transform).AddComponent<Image>();
        GameObject cantidades = Nuevo("Cantidades", go.transform);
        ControladorVariables cv = go.AddComponent<ControladorVariables>();
        cv.imageMaterial = imagen;
        cv.gCantidades = cantidades;
        // An empty slot starts out showing "?" both as its placeholder and as its current
        // material.
        cv.materialObjetoInterrogacion = e.materiales["?"];
        cv.materialObjeto = e.materiales["?"];
        cv.interrogacionSprite = e.materiales["?"].materialSprite;
        cv.materialSprite = e.materiales["?"].materialSprite;
        // cantMaxObj is read from the freshly added component, so the number of marks follows that
        // field's initial value.
        cv.imagenesCantidades = new Image[cv.cantMaxObj];
        for (int i = 0; i < cv.cantMaxObj; i++)
            cv.imagenesCantidades[i] = Nuevo("Marca " + (i + 1), cantidades.transform).AddComponent<Image>();
        return cv;
    }

    // Prefab de botón del pool: Button, Image, FuncionesBotones y su etiqueta
    private static void AgregarPool(PoolBotones pool, PoolBotones.TipoDeObjeto tipo, string nombre, string metodoEliminar)
    {
        // Built with new GameObject and no parent, so the prefab sits outside the canvas.
        GameObject go = new GameObject(nombre);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        FuncionesBotones fb = go.AddComponent<FuncionesBotones>();
        fb.button = b;
        fb.buttonText = Texto("Etiqueta", go.transform, "");
        if (metodoEliminar != null) b.onClick.AddPersistentListener(fb, metodoEliminar);
        Prefab(nombre, go);
        // Each type starts with 20 buttons created from this prefab.
        pool.tiposDePool.Add(new PoolBotones.TipoDePool { tipo = tipo, prefab = go, cantidadInicial = 20 });
    }

    // Prefab de la opción de receta (menú Crear y panel de la mesa)
    private static GameObject PrefabOpcionReceta()
    {
        // Marker prefab registered as "Prefabs/ImagenMaterial" and handed to the option as
        // imagePrefMaterialNecesario.
        GameObject marca = new GameObject("ImagenMaterial");
        marca.AddComponent<Image>();
        Prefab(marca.name, marca);

        GameObject go = new GameObject("OpcionReceta");
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        ControladorOpcionCreacion oc = go.AddComponent<ControladorOpcionCreacion>();
        oc.imageMaterialCrear = Nuevo("ImagenCrear", go.transform).AddComponent<Image>();
        oc.gMatNecesarios = Nuevo("MaterialesNecesarios", go.transform);
        oc.imagePrefMaterialNecesario = marca;
        Prefab(go.name, go);
        return go;
    }

    // Prefab de la fila de un objetivo (y de una recompensa): material y una marca por unidad
    private static GameObject PrefabFilaObjetivo()
    {
        // Marker prefab registered as "Prefabs/Marca" and handed to the row as gPrefImagen.
        GameObject marca = new GameObject("Marca");
        marca.AddComponent<Image>();
        Prefab(marca.name, marca);

        GameObject go = new GameObject("FilaObjetivo");
        ControladorObjetivo co = go.AddComponent<ControladorObjetivo>();
        co.imageMaterial = Nuevo("Imagen", go.transform).AddComponent<Image>();
        co.gCantidades = Nuevo("Cantidades", go.transform);
        co.gPrefImagen = marca;
        Prefab(go.name, go);
        return go;
    }

    private static void ArmarPanelCondicion(ObjetosEscena e, Transform c, Camera cam)
    {
        ControladorCondicional cc = e.condicional;
        CondicionConfigurador conf = e.configurador;

        // The panel starts hidden; its controls are created inside it one after another.
        e.panelCondicion = Oculto("PanelCondicion", c);
        Transform p = e.panelCondicion.transform;
        cc.textoEstado = Texto("TextoEstado", p, "Selecciona un objeto, una condición y un valor.");
        cc.botonSeleccionarObjeto = Boton("Objeto", p, "Objeto");
        cc.textoObjSelect = Texto("TextoObjSelect", p, "Ninguno");
        cc.botonSeleccionarCondicion = Boton("Condicion", p, "Condición");
        GameObject gDesplegable = Nuevo("DesplegableCondicion", p);
        TMP_Dropdown dd = gDesplegable.AddComponent<TMP_Dropdown>();
        // The condition dropdown starts with a single option, so while it is the only visible
        // dropdown, "elegir 0" selects that option.
        dd.options.Add(new TMP_Dropdown.OptionData("Selecciona un objeto"));
        DropdownCondicionHandler handler = gDesplegable.AddComponent<DropdownCondicionHandler>();
        handler.dropdown = dd;
        cc.botonSeleccionarValor = Boton("Valor", p, "Valor");
        // These object names give the aliases materiales, enteros and booleano that elegir uses.
        // All three start hidden.
        conf.dropdownMateriales = Desplegable("DesplegableMateriales", p);
        conf.dropdownEnteros = Desplegable("DesplegableEnteros", p);
        conf.dropdownBoolean = Desplegable("DesplegableBooleano", p);
        conf.dropdownMateriales.gameObject.SetActive(false);
        conf.dropdownEnteros.gameObject.SetActive(false);
        conf.dropdownBoolean.gameObject.SetActive(false);
        Button confirmar = Boton("Confirmar", p, "Confirmar");
        // Confirming calls CambiarBoolCondicion on the condition controller.
        confirmar.onClick.AddPersistentListener(cc, "CambiarBoolCondicion");
        e.botonConfirmarCondicion = confirmar.gameObject;

        e.panelTipoBucle = Oculto("PanelTipoBucle", c);
        Transform pb = e.panelTipoBucle.transform;
        // while and for call the same method, passing the loop type as a string argument.
        Boton("while", pb, "while").onClick.AddPersistentListener(cc, "AsignarTipoBucle", "while");
        Boton("for", pb, "for").onClick.AddPersistentListener(cc, "AsignarTipoBucle", "for");
        Boton("Confirmar", pb, "Confirmar").onClick.AddPersistentListener(cc, "CambiarBoolTipoBucle");

        cc.mainCamera = cam;
        cc.panelMenuCondicion = e.panelCondicion;
        cc.panelMenuTipoBucle = e.panelTipoBucle;
        cc.dropdown = handler;
        cc.controladorPanelIfDerecho = e.panelIfDerecho;
        cc.condicionConfigurador = conf;
        // The configurator and the controller reference each other and share the Objeto button.
        conf.botonSeleccionarObjeto = cc.botonSeleccionarObjeto;
        conf.controladorCondicional = cc;
    }

    // Robot: cuerpo, lugar del objeto, lugar de la herramienta y flecha de selección
    private static GameObject ArmarRobot(ObjetosEscena e, string nombre)
    {
        // Tagged Player; the collider from ObjetoTablero makes the robot clickable by name.
        GameObject go = ObjetoTablero(nombre, e.materiales["Robot"], "Player");
        GameObject lugarObjeto = Nuevo("LugarObjeto", go.transform);
        lugarObjeto.transform.localPosition = new Vector3(0, 1, 0);
        GameObject lugarHerramientas = Nuevo("LugarHerramientas", go.transform);
        lugarHerramientas.transform.localPosition = new Vector3(0.4f, 0.5f, 0);
        GameObject flecha = Nuevo("Flecha", go.transform);
        // The selection arrow starts hidden.
        flecha.SetActive(false);
        Renderer renderer = go.AddComponent<Renderer>();
        ControladorRobots cr = go.AddComponent<ControladorRobots>();
        go.AddComponent<ControladorInventario>();
        ButtonManager bm = go.AddComponent<ButtonManager>();
        cr.soRobot = e.datosRobot;
        // Energy starts at datosRobot.attack, which is 20.
        cr.iCantEnergia = e.datosRobot.attack;
        cr.gLugarObjeto = lugarObjeto;
        cr.gLugarHerramientas = lugarHerramientas;
        cr.gFlecha = flecha;
        // The robot starts with the full list of 14 actions; the tutorial lists go to the dialogs
        // separately.
        cr.listaAccionesRobot = e.listaCompleta;
        cr.buttonManager = bm;
        cr.Rotaciones.AddRange(new[] { 0, 1, 2, 3 });
        cr.renderer = renderer;
        // Links the ControladorObjetos that ObjetoTablero added.
        cr.controladorObjetos = go.GetComponent<ControladorObjetos>();
        return go;
    }

    // Mesa o cofre: lugar donde se muestra lo que tiene y su inventario
    private static GameObject ArmarMesa(ObjetosEscena e, string nombre, Materiales material)
    {
        // Tagged Mesas; the two chests and the crafting table are all built here.
        GameObject go = ObjetoTablero(nombre, material, "Mesas");
        GameObject lugar = Nuevo("Lugar", go.transform);
        lugar.transform.localPosition = new Vector3(0, 1, 0);
        ControladorMesas cm = go.AddComponent<ControladorMesas>();
        go.AddComponent<ControladorInventario>();
        cm.gLugar = lugar;
        // All three point to the single table inventory panel.
        cm.tPanelInventarioMesa = e.panelInventarioMesa.transform;
        return go;
    }

    // Árbol o mena: la herramienta que lo rompe, lo que suelta, dónde y sus marcas de vida
    private static GameObject ArmarRecolectable(ObjetosEscena e, string nombre, string herramienta, string suelta, Vector2 casillaDrop)
    {
        // nombre, herramienta and suelta must all be in e.materiales, and suelta must be a carried
        // material for gpDrop to get a prefab.
        Materiales material = e.materiales[nombre];
        GameObject go = ObjetoTablero(nombre, material, "Recolectables");
        go.AddComponent<Animator>();
        GameObject vidas = Nuevo("Vidas", go.transform);
        // One marker per point of vida, spaced 0.2 along z; for vida 3 they sit at z 0.2, 0.4 and
        // 0.6.
        for (int i = 1; i <= material.vida; i++)
        {
            GameObject marca = Nuevo("Vida " + i, vidas.transform);
            marca.transform.localPosition = new Vector3(0, 1.5f, 0.2f * i);
        }
        ControladorVidas cv = vidas.AddComponent<ControladorVidas>();
        // The markers are hidden together under Vidas.
        vidas.SetActive(false);
        ControladorRecolectables rec = go.AddComponent<ControladorRecolectables>();
        rec.gHerramienta = e.materiales[herramienta];
        rec.gpDrop = e.materiales[suelta].materialPrefab;
        // Stored as given; the tree on (1,6) gets (2,6), the ore on (5,6) gets (6,6).
        rec.casillaDrop = casillaDrop;
        rec.controladorVidas = cv;
        return go;
    }

    private static void ArmarObjetosTablero(ObjetosEscena e)
    {
        // The main robot is placed on cell (0,0).
        e.robot = ArmarRobot(e, "Robot");
        Ubicar(e, e.robot, 0, 0);

        // Built like the robot but not placed. It is registered as a prefab and given to the
        // dialogs as preRobot.
        e.preRobot = ArmarRobot(e, "RobotRojo");
        Prefab(e.preRobot.name, e.preRobot);

        // Entrega gets only its material and collider, with no controller, on cell (3,0).
        e.mesaEntrega = ObjetoTablero("Entrega", e.materiales["Entrega"]);
        Ubicar(e, e.mesaEntrega, 3, 0);

        // Chests on (4,1) and (6,1).
        e.cajaVerde = ArmarMesa(e, "CajaVerde", e.materiales["Cofre"]);
        Ubicar(e, e.cajaVerde, 4, 1);
        e.cajaRoja = ArmarMesa(e, "CajaRoja", e.materiales["Cofre"]);
        Ubicar(e, e.cajaRoja, 6, 1);

        // The lever on (5,3) starts with only the green chest in its list.
        e.palanca = ObjetoTablero("Palanca", e.materiales["Palanca"]);
        ControladorPalanca cp = e.palanca.AddComponent<ControladorPalanca>();
        // La caja roja entra con el tutorial (SacudirCajaRoja la agrega)
        cp.cofres.Add(e.cajaVerde);
        Ubicar(e, e.palanca, 5, 3);

        e.mesaCrear = ArmarMesa(e, "Mesa", e.materiales["Mesa"]);
        Ubicar(e, e.mesaCrear, 3, 7);

        // La madera espera fuera del tablero hasta que el tutorial la lleva a la casilla (0,3)
        e.madera = ObjetoTablero("Madera", e.materiales["Leña"]);
        e.madera.transform.position = new Vector3(-2, 0.5f, 3);

        // Árbol, mena, sus herramientas y una roca, fuera de los caminos del tutorial
        e.arbol = ArmarRecolectable(e, "Arbol", "Hacha", "Leña", new Vector2(2, 6));
        // Tree on (1,6), axe on (0,5), ore on (5,6), pick on (6,4) and rock on (2,0).
        Ubicar(e, e.arbol, 1, 6);
        e.hacha = ObjetoTablero("Hacha", e.materiales["Hacha"]);
        Ubicar(e, e.hacha, 0, 5);
        e.mena = ArmarRecolectable(e, "Mena", "Pico", "Roca", new Vector2(6, 6));
        Ubicar(e, e.mena, 5, 6);
        e.pico = ObjetoTablero("Pico", e.materiales["Pico"]);
        Ubicar(e, e.pico, 6, 4);
        e.roca = ObjetoTablero("Roca", e.materiales["Roca"]);
        Ubicar(e, e.roca, 2, 0);

        // Pieza del tablero con máquina de estados (no es un robot)
        e.pieza = ObjetoTablero("Pieza", e.materiales["Pieza"]);
        MaquinaEstado maquina = e.pieza.AddComponent<MaquinaEstado>();
        // Placed on (5,5) before its machine fields are set; nothing runs until frames are played.
        Ubicar(e, e.pieza, 5, 5);
        maquina.direccion = ControladorMovimiento.DireccionMovimiento.Izquierda;
        maquina.controladorTablero = e.tablero;
        maquina.objetoActual = e.pieza.GetComponent<ControladorObjetos>();
    }

    private static void ArmarDialogos(ObjetosEscena e, Transform c, int indiceDialogo)
    {
        // Panel del diálogo
        e.panelDialogo = Nuevo("PanelDialogo", c);
        Transform p = e.panelDialogo.transform;
        GameObject fondo = Nuevo("Fondo", p);
        fondo.AddComponent<Image>();
        TextMeshProUGUI nombre = Texto("Nombre", p, "");
        TextMeshProUGUI texto = Texto("Texto", p, "");
        GameObject opciones = Nuevo("Opciones", p);
        Button siguiente = Boton("Siguiente", p, "Siguiente");
        e.botonSiguiente = siguiente.gameObject;

        // Pistas (instrucciones secundarias)
        e.menuInstrucciones = Oculto("PanelInstrucciones", c);
        TextMeshProUGUI textoPista = Texto("TextoInstrucciones", e.menuInstrucciones.transform, "");

        GameObject go = Nuevo("Dialogos");
        e.gestorDialogos = go.AddComponent<GestorDialogos>();
        // Both live on the same GameObject, with GestorDialogos added first.
        ControladorDialogos cd = go.AddComponent<ControladorDialogos>();
        e.dialogos = cd;
        // Siguiente is bound to SiguienteDialogo on the dialog controller.
        siguiente.onClick.AddPersistentListener(cd, "SiguienteDialogo");
        // Set here because the dialog controller only exists from this point on.
        e.entrega.controladorDialogos = cd;

        cd.gestorDialogos = e.gestorDialogos;
        cd.textoDialogo = texto;
        cd.nombrePersonaje = nombre;
        cd.panelDialogo = e.panelDialogo;
        cd.fondoDialogo = fondo;
        cd.opcionesUI = opciones;
        // robotPrefab and robot1 both point to the placed main robot; RobotRojo is passed
        // separately as preRobot.
        cd.robotPrefab = e.robot;
        cd.robot1 = e.robot;
        cd.mesaEntrega = e.mesaEntrega;
        cd.madera = e.madera;
        cd.botonSiguiente = e.botonSiguiente;
        cd.botonIniciar = e.botonIniciar;
        cd.cajaVerde = e.cajaVerde;
        cd.cajaRoja = e.cajaRoja;
        cd.palanca = e.palanca;
        cd.mesaCrear = e.mesaCrear;
        // Cell (1,1) is handed to the dialogs as casillaEjemplo.
        cd.casillaEjemplo = e.Casilla(1, 1).gameObject;
        cd.botonObjetoCondicional = e.condicional.botonSeleccionarObjeto.gameObject;
        cd.botonCondicionCondicional = e.condicional.botonSeleccionarCondicion.gameObject;
        cd.botonValorCondicional = e.condicional.botonSeleccionarValor.gameObject;
        cd.botonAyuda = e.botonAyuda;
        cd.botonConfirmar = e.botonConfirmarCondicion;
        cd.preRobot = e.preRobot;
        cd.materialTablon = e.materiales["Tablon"];
        cd.materialLosa = e.materiales["Losa"];
        cd.materialHacha = e.materiales["Hacha"];
        // Taken from Construir's argument, which defaults to 1.
        cd.indiceDialogo = indiceDialogo;
        // Lists and hints are added in order, since the dialogs take them by position.
        cd.lAccionesRobot.AddRange(ListasTutorial(e));
        cd.instruccionesSecundarias.AddRange(PistasTutorial());
        cd.menuInstruccionesSecundarias = e.menuInstrucciones;
        cd.textoInstruccionesSecundarias = textoPista;
    }

    #endregion
}
