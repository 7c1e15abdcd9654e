/*
 * Drives robots on a grid board from instructions: stepping one cell, turning in place, crafting
 * at a table the robot faces, and passing other interactions to handler objects. Cells come from
 * controladorTablero.llinea, addressed as [indiceLinea][indiceCasilla], and each cell's gContenido
 * records its occupant; the coroutines update those fields together with the object's own indices
 * so board and object stay in step. Stepping and turning animate with per-frame loops, while
 * crafting chains DOTween tweens on the shared animacionActual sequence, which
 * GestorAnimacionActual replaces before each new batch. Stepping, crafting and interaction first
 * require ComprobarObjeto to accept the actor as a Rotobs, while turning tests materiales.tipo
 * instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;
public class ControladorMovimiento : MonoBehaviour
{   
    #region VARIABLES
    public enum Instruccion
    {
    Mover,Dejar,
    Tomar,Talar,Minar,Crear,
    Pulsar
    }
    public enum DireccionMovimiento
    {
        Izquierda, 
        Derecha, 
        Arriba, 
        Abajo,
        RotDer,
        RotIzq
    }

    /// <summary>
    /// Start passes 0 to ActualizarEnergiaInfoPantalla, which overwrites this initial value.
    /// </summary>
    public int iCantEnergia=1;
    public ControladorTablero controladorTablero;
    public ControladorTurnos controladorTurnos;
    public ControladorRecompensa controladorRecompensa;
    public ControladorRobots cr;
    public CondicionalIF condicionalIF;
    public ControladorCondicional controladorCondicional;
    public MenuCreacion menuCreacion;
    public ControladorAccionesPanelIzq cAcciones;
    public int cantLineas; 
    /// <summary>
    /// PulsarActivarBotones and its three sibling setters below store this flag pair in each of the
    /// four true/false combinations; this code only writes them.
    /// </summary>
    public bool bPulsarBoton=false;
    public bool bPulsarRobot=false;
    public TextMeshProUGUI textEnergia;
    /// <summary>
    /// Captured once in Start from the label's original text; ActualizarEnergiaInfoPantalla appends
    /// the number to it, so repeated updates replace the number instead of stacking.
    /// </summary>
    public string sEnergia;

    #endregion/VARIABLES

    #region COMANDOS
    private ControladorCasilla cAnterior; // Esta seteado para sacar las casillas 
    private ControladorCasilla cPosterior; // Esta seteado para sacar las casillas 
    public Sequence animacionActual;
    /// <summary>
    /// Maps each interaction instruction to its handler; Mover has no entry, so
    /// InteractuarPersonajeCorrutina logs an error when given it.
    /// </summary>
    private Dictionary<Instruccion,IInteractuarConMaterial>comandos = new Dictionary<Instruccion, IInteractuarConMaterial>()
    {
        {Instruccion.Talar,new InstruccionTalar()},
        {Instruccion.Dejar, new InstruccionDejar()},
        {Instruccion.Tomar, new InstruccionTomar()},
        {Instruccion.Pulsar, new InstruccionPulsar()},
        {Instruccion.Crear, new InstruccionCrear()},
        { Instruccion.Minar, new InstruccionMinar()}

    };
    /// <summary>
    /// Restart rewinds a still-running sequence to its beginning and Kill then stops it there, so
    /// its targets are left at their starting state; a sequence that is no longer active is simply
    /// replaced by the new empty one.
    /// </summary>
    public void GestorAnimacionActual(){//este codigo lo que haces es checkear las secuencias de tweening
        if(animacionActual != null && animacionActual.IsActive())
        {
            animacionActual.Restart();
            animacionActual.Kill(); // Limpia el viejo tween secuence
        }
        animacionActual = DOTween.Sequence();
    }
    private static readonly Dictionary<DireccionMovimiento, (int xOffset, int yOffset)> desplazamientos = new Dictionary<DireccionMovimiento, (int xOffset, int yOffset)>
    {
        { DireccionMovimiento.Izquierda, (0, -1) },
        { DireccionMovimiento.Derecha, (0, 1) },
        { DireccionMovimiento.Arriba, (1, 0) },
        { DireccionMovimiento.Abajo, (-1, 0) }
    };
    /// <summary>
    /// Filled by InicializarAcciones; only Herramientas and Material occupants get an action, and
    /// any other type makes MoverPersonajeCorrutina play the bump animation instead.
    /// </summary>
    private Dictionary<Materiales.Tipos, IAccionTipoObjeto> accionesPorTipo;
    #endregion/COMANDOS

    #region METODOS_BASICOS
    private void Start()
    {
        // These lookups overwrite any references assigned in the inspector; every coroutine below
        // indexes controladorTablero.llinea, so a ControladorTablero must exist in the scene.
        controladorTablero = FindAnyObjectByType<ControladorTablero>(); //Encuentra el objeto tipo controladorTablero y lo asigna a este script.
        controladorTurnos = FindAnyObjectByType<ControladorTurnos>();
        controladorCondicional = FindAnyObjectByType<ControladorCondicional>();
        menuCreacion = FindAnyObjectByType<MenuCreacion>();
        // GameObject.Find needs an active object named TextoEnergia; its text at this moment
        // becomes the fixed prefix used for every later energy update.
        textEnergia = GameObject.Find("TextoEnergia").GetComponent<TextMeshProUGUI>();
        sEnergia = textEnergia.text;
        if (textEnergia != null)
        {
            ActualizarEnergiaInfoPantalla(0);
        }
        else
        {
            Debug.Log("Objeto no encontrado");
        }
    }
    /// <summary>
    /// Builds a new dictionary on each call; MoverPersonajeCorrutina calls it every time the target
    /// cell is occupied, right before looking up the occupant's type.
    /// </summary>
    void InicializarAcciones()
    {
        accionesPorTipo = new Dictionary<Materiales.Tipos, IAccionTipoObjeto>
        {
            { Materiales.Tipos.Herramientas, new AccionHerramientas() },
            { Materiales.Tipos.Material, new AccionMaterial() }
        };
    }
    // Funcion con parametros
    public bool VerificarLimites(int indiceLinea, int indiceCasilla){
        //indiceLinea = linea en donde este el objeto o mas especificamente la posicion en el eje y
        //indiceCasilla = posicion de la casilla donde este el objeto en el eje x.
        //linea en el Eje Y
        if (indiceLinea < 0 || indiceLinea >= controladorTablero.llinea.Count){
            return false;
        }
        // Verif en el EJE X
        if (indiceCasilla < 0 || indiceCasilla >= controladorTablero.llinea[indiceLinea].lCasillas.Count){
            // Each line is checked against its own lCasillas count, so lines may differ in length;
            // e.g. a line holding 5 cells accepts cell indices 0 to 4 and rejects 5.
            return false;
        }
        return true;
    }

    #endregion/METODOS_BASICOS


    #region FUNCIONES_CORRUTINAS

        //Para activar y desativar los botones
    public void PulsarActivarBotones(){ //Activa los botones del panel de creacion del personaje.
        bPulsarBoton=true;
        bPulsarRobot=false;
    }
    public void PulsarDesactivarBotones(){
        bPulsarBoton=false;
        bPulsarRobot=true;
    }
    public void PulsarActivarBotonAcciones(){
        bPulsarBoton=true;
        bPulsarRobot=true;
    }
    public void PulsarActivarBotonRobots(){
        bPulsarBoton=false;
        bPulsarRobot =false;
    }
    ///<summary>
    /// Esta es la corrutina de movimiento
    ///</summary>

    public IEnumerator MoverPersonajeCorrutina(DireccionMovimiento direccion, ControladorObjetos objMove)
    {
        // The robot component is only needed when the target cell is occupied, for the inventory
        // check and the type action.
        var controladorRobots=objMove.GetComponent<ControladorRobots>();
        print("1");
        // Non-robots are ignored without any animation.
        if(!ComprobarObjeto(objMove)){
            yield break;
        }
        print("2");
        // Confirma si ta en una casilla valida donde hay un gObjeto en esa misma casilla
        // Verifica si el indice casilla y linea son < 0; > cantLinea

        ControladorCasilla cAnterior=controladorTablero.llinea[objMove.indiceLinea].lCasillas[objMove.indiceCasilla];
        // If the board records nothing at the object's own indices, nothing moves.
        if(cAnterior.gContenido == null){
            yield break;
        }
        // Asigna los valores de movimiento dependiendo de la direccion que se le pasa como parametro
        if(!desplazamientos.TryGetValue(direccion, out var desplazamiento)){        
            //comprueba la direccion en el diccionario de desplazamiento, desplazamiento es una variable temporal                                         
            yield break;
        }
        
        int nuevoIndiceLinea=objMove.indiceLinea+desplazamiento.yOffset;
        int nuevoIndiceCasilla=objMove.indiceCasilla+desplazamiento.xOffset;

        // Verificar limites
        if(!VerificarLimites(nuevoIndiceLinea,nuevoIndiceCasilla)){
            yield break;
        }
        ControladorCasilla cPosterior=controladorTablero.llinea[nuevoIndiceLinea].lCasillas[nuevoIndiceCasilla];

        // This method never enters an occupied cell itself; the type action decides, and the
        // indices advance only if the target cell afterwards holds this robot.
        if(cPosterior.gContenido!=null){
            ControladorObjetos comprobarRecurso=cPosterior.gContenido.GetComponent<ControladorObjetos>();
            InicializarAcciones();
            // Both must hold: the occupant's type has an action and ComprobarInventario accepts
            // its material; failing either one makes the robot bump instead.
            if(accionesPorTipo.TryGetValue(comprobarRecurso.materiales.tipos, out IAccionTipoObjeto accion) && controladorRobots.ComprobarInventario(comprobarRecurso.materiales)){
                yield return accion.Ejecutar(comprobarRecurso, controladorRobots, cAnterior, cPosterior);
                // The action may or may not have placed the robot in the target cell, so checking
                // gContenido afterwards keeps the indices and the old cell consistent with the
                // board either way.
                if(cPosterior.gContenido==controladorRobots.gameObject){
                    print("El robot se comprobo que esta en la otra casilla");
                    objMove.indiceCasilla=nuevoIndiceCasilla;
                    objMove.indiceLinea=nuevoIndiceLinea;
                    cAnterior.gContenido=null;
                }
            }else{
                Debug.Log("Tipo de objeto no manejado, realizando movimiento básico.");
                // Bump: the robot travels to the blocked cell's position and back, leaving cells
                // and indices unchanged.
                yield return MoverPersonajeTransform(objMove.gameObject, cPosterior.gLugar.transform);
                print("Choque con un objeto");
                yield return MoverPersonajeTransform(objMove.gameObject, cAnterior.gLugar.transform);
            }
            
            yield break;
        }
        // Cells and indices change only after the walk finishes, so during the animation the board
        // still records the robot in its old cell.
        yield return MoverPersonajeTransform(objMove.gameObject,cPosterior.gLugar.transform);
        cAnterior.gContenido=null;
        cPosterior.gContenido=objMove.gameObject;

        objMove.indiceCasilla=nuevoIndiceCasilla;
        objMove.indiceLinea=nuevoIndiceLinea;
    }
    public IEnumerator RotarPersonajeCorrutina( ControladorObjetos objMove,DireccionMovimiento direccion){
        print(objMove);
        var controladorRobots=objMove.GetComponent<ControladorRobots>();
        // Only objects whose materiales.tipo is 1 turn; any other object just waits one frame.
        if(objMove.materiales.tipo==1){ 
            // Poco robusto, buscar algun nuevo metodo para la igualdad
            switch (direccion)
            {
                case DireccionMovimiento.RotDer:
                    controladorRobots.indiceRotacion +=1;
                    break;
                case DireccionMovimiento.RotIzq:
                    controladorRobots.indiceRotacion -=1;
                    break;
                default:
                    yield break;
            }
            // Wrap-around keeps the index inside Rotaciones: with 4 entries, 3 plus RotDer gives 4
            // and wraps to 0, and 0 plus RotIzq gives -1 and wraps to 3.
            if(controladorRobots.indiceRotacion>=controladorRobots.Rotaciones.Count){
                controladorRobots.indiceRotacion=0;
            }else if(controladorRobots.indiceRotacion<0){
                controladorRobots.indiceRotacion=controladorRobots.Rotaciones.Count-1;
            }
            print("Hola: "+controladorRobots.indiceRotacion);
            // The animation target is read from direccionRotaciones only after AsignarRotacion has
            // run with the new index.
            controladorRobots.AsignarRotacion(controladorRobots.indiceRotacion);
            
            yield return StartCoroutine(RotarPersonajeTransform(controladorRobots.gameObject,controladorRobots.direccionRotaciones));
            
        }
        yield return null;
    }
    public IEnumerator CondicionalIFCorrutina(ControladorObjetos objActual,Instruccion instruccion,Recetas receta){
        yield return null;
    }
    #region CREAR

    public IEnumerator CrearObjetoCorrutina(ControladorObjetos objActual,Instruccion instruccion,Recetas receta){ // Solo esta echo para que funcione son las mesasa
        print("En crear 1.");
        // Starts from an empty sequence so the tweens appended below don't join an earlier run.
        GestorAnimacionActual();
        var controladorRobots=objActual.GetComponent<ControladorRobots>();
        if(!ComprobarObjeto(objActual)){
            yield break;
        }

        // aca calcula la direccion de la mesa y en donde esta situada en X y en Y
        int offset=0; // seggun las direcciones asigna el calculo que se le suma a la direccion de imesa en el X y en el Y
        int indiceCasillaMesa;
        int indiceLineaMesa;
        // Holds the robot's own cell only until the table cell in front of it is known, when it is
        // reassigned.
        ControladorCasilla cAnterior= controladorTablero.llinea[objActual.indiceLinea].lCasillas[objActual.indiceCasilla]; //traer las casilla de la instruccion
        // Facing maps to the same offsets as desplazamientos: Arriba and Abajo change the cell
        // index, Izquierda and Derecha the line index. Each case tests only the bound on the side
        // it moves toward; e.g. facing Abajo from cell 0 gives -1 and stops.
        switch (controladorRobots.direccionRotaciones) // seteo de las direcciones en el Y y el X. 
            {
                case ControladorMovimiento.DireccionMovimiento.Arriba: // si el robot se mueve hacia arriba:
                    offset=1;
                    indiceCasillaMesa = objActual.indiceCasilla + offset;
                    indiceLineaMesa = objActual.indiceLinea;


                    if (indiceCasillaMesa >= controladorTablero.llinea[objActual.indiceLinea].lCasillas.Count )
                    {
                        yield break;

                    }
                    break; 
                case ControladorMovimiento.DireccionMovimiento.Izquierda:
                    offset=-1;
                    indiceCasillaMesa = objActual.indiceCasilla;
                    indiceLineaMesa = objActual.indiceLinea + offset;

                    if (indiceLineaMesa < 0 )
                    {
                        yield break;

                    }
                    break;  
                case ControladorMovimiento.DireccionMovimiento.Derecha:
                    offset=1;
                    indiceCasillaMesa = objActual.indiceCasilla;
                    indiceLineaMesa = objActual.indiceLinea + offset;

                    if (indiceLineaMesa >= controladorTablero.llinea.Count )
                    {
                        yield break;

                    }
                    break;
                case ControladorMovimiento.DireccionMovimiento.Abajo:
                    offset=-1;
                    indiceCasillaMesa = objActual.indiceCasilla + offset;
                    indiceLineaMesa = objActual.indiceLinea;

                    if (indiceCasillaMesa < 0 )
                    {
                        yield break;
                    }
                    break;
                default:
                    print("Dirección no válida");
                    yield break;
                
            }
        print("En crear 2");
        // If the faced cell is empty, the coroutine ends without any animation.
        cAnterior=controladorTablero.llinea[indiceLineaMesa].lCasillas[indiceCasillaMesa];
        if (cAnterior.gContenido!=null){
            print("Si habia un objeto en la casilla siguiente");
            ControladorObjetos controladorObjMesa=cAnterior.gContenido.GetComponent<ControladorObjetos>();
            // Any occupant other than a Mesas is rejected.
            if(controladorObjMesa.materiales.tipos==Materiales.Tipos.Mesas){
                ControladorInventario inventarioRobot = controladorRobots.GetComponent<ControladorInventario>();
                ControladorInventario inventarioMesa = controladorObjMesa.GetComponent<ControladorInventario>();
                // Quick count check: a 3-item recipe with 1 robot item and 1 table item gives 2 <
                // 3, so the table shakes. It doesn't end the coroutine, and the per-material check
                // that follows still runs.
                if((inventarioRobot.ObjetosContenidos.Count+inventarioMesa.ObjetosContenidos.Count) < receta.lObjetos.Count){
                    print("No habia recursos");
                    animacionActual.Append(inventarioMesa.transform.DOShakeRotation(1,90,10,90,true,ShakeRandomnessMode.Full));
                    yield return animacionActual.WaitForCompletion();     
                    GestorAnimacionActual(); // La secuencia terminada ya no toma tweens: una nueva para lo que sigue
                }if(ComprobarMateriales(receta,inventarioRobot,inventarioMesa)){

                    ControladorMesas cMesas=controladorObjMesa.GetComponent<ControladorMesas>();
                    // An object already sitting on the table is moved to height 0.1 over one
                    // second before the new item is made.
                    if(cMesas.gObjetoContenido!=null){
                        animacionActual.Append(cMesas.gObjetoContenido.transform.DOMoveY(0.1f,1,false));
                        yield return animacionActual.WaitForCompletion();
                        GestorAnimacionActual();
                    }
                    print("Materiales suficientes, creando objeto...");
                    // Consumes the recipe's items and returns their tweens in recipe order;
                    // appended one by one, they play one after another instead of together.
                    List<Tween> cTweens= UsarMateriales(receta,inventarioRobot,inventarioMesa);
                    print("ESte es el largo del tweens: "+cTweens.Count);
                    if(cTweens!=null){
                        for (int i =0; i<cTweens.Count;i++){
                            print("Se agrego un tween a la lista");
                            animacionActual.Append(cTweens[i]);
                        }
                    }   
                    print("ANTES de esperar");
                    yield return animacionActual.WaitForCompletion();
                    GestorAnimacionActual();
                    // The result spawns at the table's gLugar with scale zero and grows back to
                    // its prefab scale over one second; that tween is appended here but only
                    // awaited at the end of the branch.
                    GameObject gObjetoCreado=Instantiate(receta.resultadoPrefab);
                    gObjetoCreado.transform.position=inventarioMesa.GetComponent<ControladorMesas>().gLugar.transform.position;
                    Vector3 localScaleObjeto=gObjetoCreado.transform.localScale;
                    gObjetoCreado.transform.localScale=Vector3.zero;
                    animacionActual.Append(gObjetoCreado.transform.DOScale(localScaleObjeto,1f));
                    // Tools go to the robot's tool slot, or hidden into its inventory when a tool
                    // is already held, as CrearHerramienta decides.
                    if (receta.material.tipos==Materiales.Tipos.Herramientas){
                        CrearHerramienta(controladorRobots,inventarioRobot,gObjetoCreado);
                        // Lo que llevaba se gastó: lleva el siguiente objeto guardado, o nada
                        controladorRobots.gContenido = inventarioRobot.ObjetosContenidos.Count > 0 ? inventarioRobot.ObjetosContenidos[0] : null;
                        if(controladorRobots.gContenido!=null){ controladorRobots.gContenido.SetActive(true); inventarioRobot.AsignarPosicion(controladorRobots); }
                        controladorRobots.ActualizarInventarioUI();
                    }else if(receta.material.tipos==Materiales.Tipos.Material){
                        print("Se creo un objeto material");
                        ControladorObjetos cObjetoCreado=gObjetoCreado.GetComponent<ControladorObjetos>();
                        ControladorInventario cInventario= controladorRobots.cInventario;
                        cInventario.ListaMateriales();
                        print("Comprobar");
                        // When ComprobarInventario rejects the new material, the robot goes back
                        // to carrying its first stored object and the created object is handed to
                        // the table; the coroutine then ends without awaiting the scale tween.
                        if(!controladorRobots.ComprobarInventario(receta.material)){
                            if(controladorRobots.gContenido!=null){
                                controladorRobots.gContenido.SetActive(false);
                                controladorRobots.gContenido=null;
                            }
                            controladorRobots.gContenido=cInventario.ObjetosContenidos[0];
                            controladorRobots.gContenido.SetActive(true);
                            cInventario.AsignarPosicion(controladorRobots);
                            yield return AsignarObjetoMesa(cMesas,gObjetoCreado);
                            yield break;
                        }
                        print("Esta es la mesa; "+cMesas);
                        // Records on the table what was made before the robot takes the object.
                        cMesas.objetoCreado=cObjetoCreado.materiales;
                        print("El robot tenia espacio para agregar el objeto creado.");
                        // The inventory UI refreshes only once the pickup tween completes.
                        animacionActual.Append(controladorRobots.AgregarObjeto(gObjetoCreado).OnComplete(() => { 
                            controladorRobots.ActualizarInventarioUI();
                        }));
                    }
                    yield return animacionActual.WaitForCompletion();   
                }else{
                    // Join makes the shake play alongside whatever the current sequence already
                    // holds rather than after it.
                    animacionActual.Join(inventarioMesa.transform.DOShakeScale(1, 1, 10, 90f, true, ShakeRandomnessMode.Full));
                    print("No se tienen los materiales suficientes para la receta.");
                    yield return animacionActual.WaitForCompletion();
                }
            }else{
                print("El objeto interactuado no es una mesa.");
                yield break;
            }
        }
    }
    /// <summary>
    /// Hands the object to the table and stores its material as the table's created object; the
    /// trailing yield makes a caller that awaits this wait one frame.
    /// </summary>
    public IEnumerator AsignarObjetoMesa(ControladorMesas cMesas, GameObject objetoAgregar){
        print("Asigne un objeto a la mesa: "+objetoAgregar.name);
        cMesas.AgregarObjeto(objetoAgregar);
        cMesas.objetoCreado=objetoAgregar.GetComponent<ControladorObjetos>().materiales; 
        yield return null;
    }
    /// <summary>
    /// One tool is held at a time: when gHerramienta is set, the new tool is stored hidden in the
    /// inventory; otherwise it is parented to gLugarHerramientas with worldPositionStays false and
    /// snapped onto that slot.
    /// </summary>
    private static void CrearHerramienta(ControladorRobots controladorRobots, ControladorInventario inventarioRobot,GameObject obj)
    {
        if(controladorRobots.gHerramienta!=null){
            inventarioRobot.ObjetosContenidos.Add(obj);
            obj.SetActive(false);
            return;
        }
        obj.transform.SetParent(controladorRobots.gLugarHerramientas.transform, false);
        obj.transform.position = controladorRobots.gLugarHerramientas.transform.position;
        controladorRobots.gHerramienta=obj;
    }
    /// <summary>
    /// Tallies repeated recipe entries first, then compares each tally with robot plus table
    /// counts; e.g. recipe A, A, B gives A:2 and B:1, and one A in each inventory but no B fails on
    /// B. Items pool across both inventories, so neither needs the full amount.
    /// </summary>
    private bool ComprobarMateriales(Recetas receta,ControladorInventario invRobot,ControladorInventario invMesa)
    {
        Dictionary<Materiales.Objetos, int> materiales = new Dictionary<Materiales.Objetos, int>();
        foreach(Materiales.Objetos m in receta.lObjetos){
            if(materiales.ContainsKey(m)){
                print("Aqui");
                print(m);
               materiales[m]++;
            }else{
                print("ACa");
                print("Este es el material del objeto de la receta : "+m);
                materiales.Add(m,1);
            }
        }
        
        print(materiales.Count);
        foreach(var cantidad in materiales){
            print(cantidad.Key);
            int conteoTotal = invRobot.ContarMaterial(cantidad.Key)+invMesa.ContarMaterial(cantidad.Key);
            if(conteoTotal<cantidad.Value){
                print($"Falta {cantidad.Key}, se necesita {cantidad.Value} pero solo hay {conteoTotal}.");
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Hides the carried object, then for each recipe entry, duplicates included, asks the robot
    /// inventory first and falls back to the table when the robot returns null; the table call
    /// passes the table's gLugar for both transform arguments.
    /// </summary>
    private List<Tween> UsarMateriales(Recetas receta,ControladorInventario invRobot,ControladorInventario invMesa){
        List<Tween>cTween=new List<Tween>();
        ControladorMesas cMesa=invMesa.GetComponent<ControladorMesas>();
        ControladorRobots cRobot=invRobot.GetComponent<ControladorRobots>();
        if(cRobot.gContenido!=null){
            cRobot.gContenido.SetActive(false);
        }
        foreach(Materiales.Objetos m in receta.lObjetos){
            print("Este es el material: "+m);
            Tween t=invRobot.UsarMaterial(m,cRobot.gLugarObjeto.transform,cMesa.gLugar.transform); 
            print("Valor de t: "+t);
            if(t==null){
                t=invMesa.UsarMaterial(m,cMesa.gLugar.transform,cMesa.gLugar.transform);
                cTween.Add(t);
            }else{
                cTween.Add(t);
            }
        }
        cRobot.ActualizarInventarioUI();
        print("Largo del tweens en el usarmateriales: "+cTween.Count);
        return cTween;
    }
    #endregion/CREAR

public IEnumerator InteractuarPersonajeCorrutina(ControladorObjetos objActual,Instruccion instruccion,Recetas receta){

        var controladorRobots=objActual.GetComponent<ControladorRobots>();
        print("Interactuar Personaje: "+objActual.name);
        if(!ComprobarObjeto(objActual)){
            yield break;
        }
        // Confirma si ta en una casilla valida donde hay un gObjeto en esa misma casilla
        // Verifica si el indice casilla y linea son < 0; > cantLinea

        ControladorCasilla cAnterior=controladorTablero.llinea[objActual.indiceLinea].lCasillas[objActual.indiceCasilla];
        print(cAnterior.gContenido);
        if(cAnterior.gContenido == null){
            yield break;
        }
        // Asigna los valores de movimiento dependiendo de la direccion que se le pasa como parametro
        
        if(!desplazamientos.TryGetValue(controladorRobots.direccionRotaciones, out var desplazamiento)){        //comprueba la direccion en el diccionario de desplazamiento, desplazamiento es una variable temporal                                         
            yield break;
        }
        
        int nuevoIndiceLinea=objActual.indiceLinea+desplazamiento.yOffset;
        int nuevoIndiceCasilla=objActual.indiceCasilla+desplazamiento.xOffset;

        // Verificar limites
        if(!VerificarLimites(nuevoIndiceLinea,nuevoIndiceCasilla)){
            yield break;
        }
        ControladorCasilla cPosterior=controladorTablero.llinea[nuevoIndiceLinea].lCasillas[nuevoIndiceCasilla];
        if(cAnterior.gContenido==null){
            yield break;
        }
        // Handlers receive the robot, the faced cell and the recipe; the faced cell is passed even
        // when empty, since only the robot's own cell must be occupied.
        if(comandos.TryGetValue(instruccion,out var comando)){
            print("Se encontro el comando de la instruccion y la receta es: "+receta);
            yield return StartCoroutine(comando.Ejecutar(controladorRobots,cPosterior,receta));
        }else{
            Debug.LogError("Instrucción no soportada");
        }
        yield return null;
    }
    #endregion/FUNCIONES_CORRUTINAS

    #region FUNCIONES_NORMALES

    /// <summary>
    /// The object always joins the inventory, but is shown at the robot's gLugarObjeto only when
    /// nothing is carried and hidden otherwise. cPosterior.gContenido is read for the parenting
    /// before it is cleared, so the clearing has to stay last.
    /// </summary>
    public void RecogerMaterialPiso(ControladorRobots controladorRobots,ControladorCasilla cPosterior,ControladorObjetos controladorObjetos,ControladorInventario inventarioRobot){
        inventarioRobot.ObjetosContenidos.Add(controladorObjetos.gameObject);
        if(controladorRobots.gContenido!=null){
            controladorObjetos.gameObject.SetActive(false); 
        }else{
            cPosterior.gContenido.transform.SetParent(controladorRobots.gLugarObjeto.transform);
            cPosterior.gContenido.transform.position = controladorRobots.gLugarObjeto.transform.position;
            controladorRobots.gContenido=cPosterior.gContenido;
        }
        cPosterior.gContenido=null;
        controladorRobots.ActualizarInventarioUI();
    }

    // FUNCIONES QUE CAMBIAN POSICIONES Y ROTACIONES CON DOTWEENING
    public IEnumerator MoverPersonajeTransform(GameObject objMover,Transform posicionFinal){   
        // Speed is the mover's materiales.velocidad in units per second; e.g. velocidad 2 over a
        // 1-unit gap takes about half a second. The loop stops within 0.1 units and doesn't snap,
        // so the object can rest slightly short of the target.
        float velocidad=objMover.GetComponent<ControladorObjetos>().materiales.velocidad;
        while (Vector3.Distance(objMover.transform.position, posicionFinal.position) > 0.1f)
        {
            objMover.transform.position = Vector3.MoveTowards(objMover.transform.position, posicionFinal.position, velocidad * Time.deltaTime);
            yield return null;
        }
    }   
    public IEnumerator RotarPersonajeTransform(GameObject objMover, DireccionMovimiento direccion){
        // Each frame Slerp covers a fraction 5 × deltaTime of the remaining angle, about 8% at 60
        // fps, so the turn slows near the target until it is under 0.1 degrees and is then set
        // exactly.
        float velocidadRotacion = 5f; // Ajusta la velocidad según tus necesidades.
        // RotDer and RotIzq have no case, so they keep this identity target, the same rotation as
        // Izquierda.
        Quaternion rotacionObjetivo = Quaternion.identity;
        // Determinamos la rotación objetivo dependiendo de la dirección.
        switch (direccion){
            case DireccionMovimiento.Izquierda:
                rotacionObjetivo = Quaternion.Euler(0, 0, 0); // Izquierda (0 grados en Y).
                break;
            case DireccionMovimiento.Derecha:
                rotacionObjetivo = Quaternion.Euler(0, 180, 0); // Derecha (180 grados en Y).
                break;
            case DireccionMovimiento.Arriba:
                rotacionObjetivo = Quaternion.Euler(0, 90, 0); // Arriba (90 grados en Y).
                break;
            case DireccionMovimiento.Abajo:
                rotacionObjetivo = Quaternion.Euler(0, 270, 0); // Abajo (270 grados en Y).
                break;
        }

        // Rotar hacia la posición objetivo de manera gradual.
        while (Quaternion.Angle(objMover.transform.rotation, rotacionObjetivo) > 0.1f){
            // Usar Slerp para interpolar entre la rotación actual y la rotación objetivo.
            objMover.transform.rotation = Quaternion.Slerp(objMover.transform.rotation, rotacionObjetivo, velocidadRotacion * Time.deltaTime);
            yield return null;
        }
        // Asegurarnos de que la rotación final sea exactamente la rotación objetivo.
        objMover.transform.rotation = rotacionObjetivo;
    }
    /// <summary>
    /// Stores cant as the energy value and shows it after the fixed prefix; e.g. prefix P and cant
    /// 3 display "P 3".
    /// </summary>
    public void ActualizarEnergiaInfoPantalla(int cant){
        iCantEnergia=cant;
        textEnergia.text=sEnergia+" "+cant;
    }
    public bool ComprobarObjeto(ControladorObjetos obj){ // Comprueba que el objeto entregado sea un robot
        if(obj.materiales.tipos==Materiales.Tipos.Rotobs){
            return true;
        }
        return false;
    }
    #endregion/FUNCIONES_NORMALES
}
