using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the left action palette and the right program panel for whichever robot is selected.
/// Buttons on both sides come from PoolBotones and must go back to it before the panels are
/// rebuilt.
/// </summary>
public class ControladorAccionesPanelIzq : MonoBehaviour
{
    //Lista de botones guardados del panel derecho
    public List<GameObject> lgBotones;
    //lista de acciones para crear los botones de la izquierda
    public List<string> lString;
    public GameObject gpBoton;

    //Son los objetos de la escena a utilizar
    public ButtonManager buttonManager;
    public Transform panelAcciones;
    public ControladorMovimiento controladorMovimiento;
    public ControladorPanelCondicionalDerecho panelCondDer;
    public PoolBotones poolBotones;

    //Estas son las variables para confirmar o cancelar la seleccion de condicional
    public bool condicionConfirmada;
    public bool condicionCalcelada;
    //Es el asset con la configuracion de acciones a mostrar en el panel izquierdo
    public ListaAcciones aAccioneseDefecto;
    //Esta es la lista de acciones que contienen la infomacion de las acciones
    public List<AccionBase> accionBases;
    //Esta es la accion condicional
    public AccionCondicional accionCondicional1;
    //Esta verificacion es para saber si la accion es si o no
    public bool bAgregarSiNo;
    //Lista de scripts de los botones de la izquierda
    public List<FuncionesBotones> funcionesBotones;

    void Start()
    {
        // These lookups run in Start, so any public method called before Start sees null
        // references here.
        poolBotones = GameObject.FindAnyObjectByType<PoolBotones>();
        controladorMovimiento = GameObject.FindAnyObjectByType<ControladorMovimiento>();
        panelCondDer = GameObject.FindAnyObjectByType<ControladorPanelCondicionalDerecho>();
    }

    public void AsignarFuncionClicBotonesIzqCiclo(AccionCiclo accionCiclo, ControladorRobots cr)
    {
        // A loop and a conditional are never targeted at the same time; clearing the conditional
        // stops the right panel from adding into a stale one.
        panelCondDer.accionCondicional = null;
        panelCondDer.accionCiclo = accionCiclo;
        for (int i = 0; i < funcionesBotones.Count; i++)
        {
            // The lambdas need a per-iteration copy; capturing i itself would leave every listener
            // at funcionesBotones.Count once the loop ends.
            int j = i;
            //Se devuelve la accion la derecha
            Button b = funcionesBotones[j].GetComponent<Button>();
            // A fresh event drops listeners from earlier robots or modes, so one click fires
            // exactly one action.
            b.onClick = new Button.ButtonClickedEvent();
            b.onClick.RemoveAllListeners();
            //Se asignan las variables de la condicional
            funcionesBotones[j].accionCondicional = null;
            funcionesBotones[j].accionCiclo = accionCiclo;
            funcionesBotones[j].buttonManager = cr.buttonManager;
            funcionesBotones[j].controladorRobots = cr;
            funcionesBotones[j].agregarSiNo = bAgregarSiNo;
            //Si es si o no
            if (bAgregarSiNo == true)
            {
                //Se le asigna la funcion especial
                b.onClick.AddListener(() =>
                {
                    // In Si/No mode a click adds the action inside the loop body instead of the
                    // main sequence.
                    funcionesBotones[j].AgregarBotonAccionParaCondicional();
                });

            }
            //Si no es condicional si o no, se le asigna la funcion normal
            else if (bAgregarSiNo == false)
            {
                // Outside Si/No mode the loop link set just above is cleared again, so a click
                // adds to the main sequence.
                funcionesBotones[j].accionCondicional = null;
                funcionesBotones[j].accionCiclo = null;
                b.onClick.AddListener(() =>
                {
                    funcionesBotones[j].AgregarBotonAccion();
                });
            }
        }
    }

    //Esta funcion es solo para asignar funciones de clic a los botones como la condicional
    public void AsignarFuncionClicBotonesIzqCondicional(AccionCondicional accionCondicional, ControladorRobots cr)
    {
        // Unlike the loop variant, accionCiclo on the right panel is not cleared here.
        panelCondDer.accionCondicional = accionCondicional;
        for (int i = 0; i < funcionesBotones.Count; i++)
        {
            int j = i;
            //Se devuelve la accion la derecha
            Button b = funcionesBotones[j].GetComponent<Button>();
            // Replacing the event also drops listeners added through the inspector.
            b.onClick = new Button.ButtonClickedEvent();
            b.onClick.RemoveAllListeners();
            //Se asignan las variables de la condicional
            funcionesBotones[j].buttonManager = cr.buttonManager;
            funcionesBotones[j].controladorRobots = cr;
            funcionesBotones[j].accionCondicional = accionCondicional;
            funcionesBotones[j].agregarSiNo = bAgregarSiNo;
            //Se le asigna la funcion especial
            b.onClick.AddListener(() =>
            {
                funcionesBotones[j].AgregarBotonAccionParaCondicional();
            });
        }
    }

    //Esta funcion instancia los botones del panel izquierdo
    public void InstanciarBotonesPanelIzq(ButtonManager bm, ControladorRobots cr)
    {
        //Se limpia la lista de botones izq.
        funcionesBotones.Clear();
        //Se recorre la lista de acciones por defecto que tiene el robot que se esta seleccionando
        for (int i = 0; i < aAccioneseDefecto.accionesPorDefecto.Count; i++)
        {
            // Kept for the lambda below, and used to index funcionesBotones, which was cleared
            // above, so it matches i.
            int j = i;
            //Se pide un boton al pool del tipo de accion que se le asigno
            GameObject gObjeto = poolBotones.ObtenerBoton(aAccioneseDefecto.accionesPorDefecto[i].poolTipoObjeto);
            //Se asigna al objeto boton un padre, cambia su tamaño y se ajusta a su posicion
            gObjeto.transform.SetParent(panelAcciones.transform, false);
            // Palette buttons are shown at 1.5x; the right panel uses 0.8 for parents and 0.7 for
            // children.
            gObjeto.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            //Se añade a la lista
            funcionesBotones.Add(gObjeto.GetComponent<FuncionesBotones>());
            //Se clona la la accion que corresponde dicho boton, para no afectar los assets anteriores
            funcionesBotones[j].accionBase = aAccioneseDefecto.accionesPorDefecto[j].Clonar();
            // Se deja limpio el contenido del boton para evitar que se acumulen eventos
            Button b = gObjeto.GetComponent<Button>();
            // Pooled objects keep the listeners they had when they were returned, so the event is
            // replaced before the new one is added.
            b.onClick = new Button.ButtonClickedEvent();
            b.onClick.RemoveAllListeners();
            // Se coloca el texto en el boton
            b.GetComponentInChildren<TextMeshProUGUI>().text = funcionesBotones[j].accionBase.sAccion;
            //Se le asigna la funcion del boton
            b.onClick.AddListener(() =>
            {
                funcionesBotones[j].AgregarBotonAccion();
            });
        }
    }

    //Esta funcion les asigna los valores necesarios para funcionar a los botones del panel izquierdo
    public void AsignarBotonesPanelIzq(ButtonManager bm, ControladorRobots cr)
    {
        //Del panel izq se agregan las acciones al panel
        for (int i = 0; i < funcionesBotones.Count; i++)
        {
            // Reuses the buttons already built by InstanciarBotonesPanelIzq and only rebinds their
            // robot and click handler.
            int j = i;
            funcionesBotones[j].buttonManager = bm;
            funcionesBotones[j].controladorRobots = cr;
            // Clearing the conditional and the loop here means clicks add to the main sequence.
            funcionesBotones[j].accionCondicional = null;
            funcionesBotones[j].accionCiclo = null;

            // Se deja limpio el contenido del boton para evitar que se acumulen eventos
            Button b = funcionesBotones[j].GetComponent<Button>();
            b.onClick = new Button.ButtonClickedEvent();
            b.onClick.RemoveAllListeners();
            // Se coloca el texto en el boton
            b.GetComponentInChildren<TextMeshProUGUI>().text = funcionesBotones[j].accionBase.sAccion;
            //Se le asigna la funcion del boton
            b.onClick.AddListener(() =>
            {
                funcionesBotones[j].AgregarBotonAccion();
            });
        }
    }

    //Regresa los objetos al pool para que puedan ser reutilizados sin generar cuellos de botella en la memoria
    public void DevolverBotonesPanelIzq(ControladorAccionesPanelIzq ca)
    {
        // The count is read once; the list is not changed until the loop has finished.
        for (int i = 0, c = ca.funcionesBotones.Count; i < c; i++)
        {
            //Se devuelven los botones al pool
            poolBotones.DevolverBoton(ca.funcionesBotones[i].accionBase.poolTipoObjeto, ca.funcionesBotones[i].gameObject);
        }
        //Se limpian la lista de los botones y su contenido
        ca.funcionesBotones.Clear();
    }

    //Esta funcion regresa los botones del panel de la derecha
    public bool DevolverBotonesAccionesPanelDer(ControladorRobots cr)
    {
        //Se guarda cantidad de acciones
        int cantElementosLista = buttonManager.aAccionesSelec.Count;
        // Relies on buttonManager still pointing at the previous robot, so call this before
        // buttonManager is reassigned.
        print("Este es el bm de devolver: " + buttonManager.name);
        print("Cantidad: " + cantElementosLista.ToString());
        //Se llama a la funcion que devuelve los botones
        DevolverBotones(cr, cantElementosLista);
        //Se limpia la lista
        cr.cAcciones.lgBotones.Clear();
        return true;
    }

    /// <summary>
    /// Walks the previous robot's actions, not lgBotones, because each action keeps its own button
    /// in gBoton and its pool type.
    /// </summary>
    private void DevolverBotones(ControladorRobots cr, int cant)
    {
        //Recorre la cantidad de acciones que se tenian en el boton manager
        for (int i = 0; i < cant; i++)
        {
            // An empty lgBotones means nothing was drawn for this robot, so returning avoids
            // giving buttons back to the pool twice.
            if (cr.cAcciones.lgBotones.Count <= 0)
            {
                print("No se tenian botones a la derecha");
                return;
            }
            AccionBase a = buttonManager.aAccionesSelec[i];
            //Si es una condicion o un ciclo se devuelven todos los botones hijos
            if (a.accion == AccionBase.Acciones.Si || a.accion == AccionBase.Acciones.Ciclo)
            {
                print("Habia una accion condicion en devolver acciones");
                // Nested buttons are returned before the parent so that none stay in the content
                // panel.
                DevolverBotonesAccionesCondicionales(a);
            }
            //Se devuelve el boton padre
            poolBotones.DevolverBoton(a.poolTipoObjeto, a.gBoton);
        }
    }
    //Cuando se tiene una condicional o un ciclo se deven devolver los hijos
    private void DevolverBotonesAccionesCondicionales(AccionBase aBases)
    {
        //Si es una condicional
        if (aBases is AccionCondicional)
        {
            AccionCondicional accionCondicional = aBases as AccionCondicional;
            print(accionCondicional.accionesSi.accionesBases.Count);
            //Devolver BotonSi
            for (int i = 0; i < accionCondicional.accionesSi.accionesBases.Count; i++)
            {
                //Se devuelve a robo en condicional
                poolBotones.DevolverBoton(accionCondicional.accionesSi.accionesBases[i].poolTipoObjeto, accionCondicional.accionesSi.accionesBases[i].gBoton);
            }
            //Se devuelve el Else a la pool
            print(string.Format("nombre del boton else: {0}", accionCondicional.gBotonElse));
            // El Else vuelve al pool de los botones padre, de donde se toma al crear y al redibujar el if
            poolBotones.DevolverBoton(PoolBotones.TipoDeObjeto.botonPanelDerechoCondPadre, accionCondicional.gBotonElse);
            // Cleared so a later rebuild does not reuse the reference after it has gone back to
            // the pool.
            accionCondicional.gBotonElse = null;
            //Devuelver los botones del No
            for (int i = 0; i < accionCondicional.accionesNo.accionesBases.Count; i++)
            {
                //Se devuelve a robo en condicional
                poolBotones.DevolverBoton(accionCondicional.accionesNo.accionesBases[i].poolTipoObjeto, accionCondicional.accionesNo.accionesBases[i].gBoton);
            }
        }
        //Si es un ciclo
        else if (aBases is AccionCiclo)
        {
            // A loop has only a body list, so there is no Else button to return.
            AccionCiclo ac = aBases as AccionCiclo;
            print("Devolviendo las acciones de ciclo");
            //Se devuelve a la pool
            for (int i = 0; i < ac.accionesSi.accionesBases.Count; i++)
            {
                //Se devuelve a robo en condicional
                poolBotones.DevolverBoton(ac.accionesSi.accionesBases[i].poolTipoObjeto, ac.accionesSi.accionesBases[i].gBoton);
            }
        }
    }


    //Esta funcion se encarga de asignar todo lo necesario para funcionar de un robot a los botones
    public void CambiarButtonManager(ButtonManager bm, ControladorRobots cr)
    {
        // Called when a robot is selected. The order matters: rebuild the palette, bind clicks,
        // return the old right panel, then draw the new one.
        print("En cambiarBM: " + bm.name);
        //La primera vez que se selecciona un robot
        controladorMovimiento.PulsarActivarBotones();
        //Si las acciones iniciales del panel izquierdo es distinto al nuevo robot
        if (aAccioneseDefecto != cr.listaAccionesRobot)
        {
            // The palette is rebuilt only when the action set changes. Robots that share the same
            // ListaAcciones keep their buttons.
            print("En asignar acciones defecto");
            //Antes de cambiar las acciones del robot, se devuelven los botones que se tienen, si es que hay
            DevolverBotonesPanelIzq(this);
            //Se cambia la configuracion a la nueva
            aAccioneseDefecto = cr.listaAccionesRobot;
            //Se instancias los botones de nuevo
            InstanciarBotonesPanelIzq(bm, cr);
        }
        else
        {
            //Caso de que la nueva configuracion sea igual a la anterior, no se instancian ni desintancias
            print("Se supone que eran iguales? Las acciones que estan desplegadas en el panel de la izquierda");
        }
        //Si no habia accion condicional
        if (!cr.bHabiaAccionCondicional)
        {
            //Se asignan los valores a los botones
            print("NO se tiene que agregar condicionales");
            // The energy bar shows the robot's own energy. In the branch below it shows the energy
            // left inside the conditional or loop.
            controladorMovimiento.iCantEnergia = cr.iCantEnergia;
            AsignarBotonesPanelIzq(bm, cr);

        }
        //Si habia una condicional
        else
        {
            print("Se supone que hay una accion condicional");
            print("Esta es la cantidad de acciones que hay: " + bm.aAccionesSelec.Count.ToString());
            // Only the first conditional and the first loop found are used, and the conditional
            // wins when both exist.
            AccionCondicional accionCondicional = bm.aAccionesSelec.Find(ac => ac is AccionCondicional) as AccionCondicional;
            AccionCiclo accionCiclo = bm.aAccionesSelec.Find(ac => ac is AccionCiclo) as AccionCiclo;
            if (accionCondicional != null)
            {
                AsignarFuncionClicBotonesIzqCondicional(accionCondicional, cr);
                //Se le asigna la energia del condicional para la barra de energia
                controladorMovimiento.iCantEnergia = accionCondicional.accionesSi.iCantEnergiaRestante;
            }
            else if (accionCiclo != null)
            {
                AsignarFuncionClicBotonesIzqCiclo(accionCiclo, cr);
                //Se le asigna la energia del condicional para la barra de energia
                controladorMovimiento.iCantEnergia = accionCiclo.accionesSi.iCantEnergiaRestante;
            }
            //Se pone como que se ha ocupado el boton, y se hace visible la desactivacion de agregar si o no
            cr.bHabiaAccionCondicional = true;
            // Both flags stay true so the Si/No insertion state survives switching robots.
            cr.bDondeAgregarSiNo = true;
        }
        //Se cambia la variable a que el boton esta libre
        cr.cMovimiento.bPulsarBoton = true;
        //Si el boton manager es diferente a nulo
        if (buttonManager != null)
        {
            //Se dejan sin valores los botones de la derecha
            DevolverBotonesAccionesPanelDer(cr);
        }
        // Assigned only after the old panel is returned, because DevolverBotonesAccionesPanelDer
        // reads the previous buttonManager.
        buttonManager = bm;
        //Se asignan las acciones del boton manager a los botones del panel der
        AsignarBotonesPanelDer(bm, cr);

    }

    //Funcion para asignarFb
    public void AsignarFb(AccionBase aBase, FuncionesBotones fBotones, ButtonManager bm, ControladorRobots cr, GameObject objGuardar)
    {
        //Se le asigna los valores al boton en funcionesBotones
        fBotones.accionBase = aBase;
        // The action object itself is stored, not a copy, so gBoton on the robot's saved action
        // now points to this pooled button.
        fBotones.accionBase.gBoton = objGuardar;
        fBotones.buttonManager = bm;
        fBotones.controladorRobots = cr;
        fBotones.buttonText.text = fBotones.accionBase.sAccion;
    }

    //Esta funcion es la que se encarga de asignar funciones iniciales a los botones en el panel de la derecha
    public bool AsignarBotonesPanelDer(ButtonManager bm, ControladorRobots cr)
    {
        print("Este es la cantidad de acciones que tengo en asignar botones: " + bm.aAccionesSelec.Count.ToString());
        print("Este objeto se esta evaluando: " + bm.name);
        // The resulting order in lgBotones and the content panel is: parent, then its Si children,
        // then Else, then its No children.
        for (int i = 0; i < bm.aAccionesSelec.Count; i++)
        {
            int j = i;
            print("En asignarBotones derecha");
            print(bm.aAccionesSelec[j].poolTipoObjeto);
            //Se obtiene un boton para asignar las funciones
            GameObject botonPanelDerechoPadre = poolBotones.ObtenerBoton(bm.aAccionesSelec[j].poolTipoObjeto);
            //Se le asigna un padre al boton padre
            botonPanelDerechoPadre.transform.SetParent(bm.contentPanel.transform, false);
                                                                                         //Se le asigna  el script funcionesBotones para asignarle los valores
            FuncionesBotones fbBotonAccion = botonPanelDerechoPadre.GetComponent<FuncionesBotones>();
            //Se le asignan las variables correspondientes
            AsignarFb(bm.aAccionesSelec[j], fbBotonAccion, bm, cr, botonPanelDerechoPadre);
            //Se agrega todo al panelDerecho
            fbBotonAccion.button.onClick.RemoveAllListeners();
            fbBotonAccion.button.onClick.AddListener(() =>
            {
                // Clicking a top-level button removes the action and its button.
                fbBotonAccion.EliminarBoton();
            });
            lgBotones.Add(botonPanelDerechoPadre);
            //Si es una accion de ciclo
            if (fbBotonAccion.accionBase.accion == AccionBase.Acciones.Ciclo)
            {
                //Se le asigna la escala correcta
                botonPanelDerechoPadre.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                // Body buttons are laid out after the loop button, in the same content panel, at
                // the smaller 0.7 scale.
                AccionCiclo ac = fbBotonAccion.accionBase as AccionCiclo;
                print("Esta es la cantidad de acciones EN CICLO que hay en acciones si: " + ac.accionesSi.accionesBases.Count.ToString());
                //Se recorren todas las acciones que estaban guardadas en la accion base
                foreach (var accB in ac.accionesSi.accionesBases)
                {
                    //Se devuelve la accion correspondiente
                    GameObject botonPanelDerechoHijo = poolBotones.ObtenerBoton(PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo);
                    //Se le asigna al padre para que se visualice adecuadamente
                    botonPanelDerechoHijo.transform.SetParent(bm.contentPanel.transform, false);
                    //Se le cambia su tamaño para identificar que estan adentro del condicional
                    botonPanelDerechoHijo.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    FuncionesBotones fbAccionCondicional = botonPanelDerechoHijo.GetComponent<FuncionesBotones>();
                    //Se le asignan las funciones necesarias al boton de la accion condicinal
                    AsignarFb(accB, fbAccionCondicional, bm, cr, botonPanelDerechoHijo);
                    fbAccionCondicional.accionCiclo = ac;
                    fbAccionCondicional.button.onClick.RemoveAllListeners();
                    fbAccionCondicional.button.onClick.AddListener(() =>
                    {
                        // Each body button uses the child removal instead of EliminarBoton.
                        fbAccionCondicional.EliminarBotonCondHijo();
                    });
                    lgBotones.Add(botonPanelDerechoHijo);
                }//Si no, continua con las acciones "normales" del robot
            }
            else if (fbBotonAccion.accionBase.accion == AccionBase.Acciones.Si)
            {//Se le asigna la escala correcta
                botonPanelDerechoPadre.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                AccionCondicional ac = fbBotonAccion.accionBase as AccionCondicional;
                // The Else button sits between the Si and No children and has no click listener.
                GameObject gObjetoElse;
                for (int k = 0; k < ac.accionesSi.accionesBases.Count; k++)
                {
                    print("Asigne un boton hijo de condicion");
                    print(k);
                    print("Esta es la cantidad de acciones que hay en acciones si: " + ac.accionesSi.accionesBases.Count.ToString());
                    print(ac.accionesSi.accionesBases[k].poolTipoObjeto);
                    //Se devuelve la accion correspondiente
                    GameObject botonPanelDerechoHijo = poolBotones.ObtenerBoton(PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo);
                    //Se le asigna al padre para que se visualice adecuadamente
                    botonPanelDerechoHijo.transform.SetParent(bm.contentPanel.transform, false);
                    //Se le asignan las funciones necesarias al boton de la accion condicinal
                    FuncionesBotones fbAccionCondicional = botonPanelDerechoHijo.GetComponent<FuncionesBotones>();
                    AsignarFb(ac.accionesSi.accionesBases[k], fbAccionCondicional, bm, cr, botonPanelDerechoHijo);
                    fbAccionCondicional.accionCondicional = ac;
                    //Se le cambia su tamaño para identificar que estan adentro del condicional
                    botonPanelDerechoHijo.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    fbAccionCondicional.button.onClick.RemoveAllListeners();
                    //Se le asigna una funcion
                    fbAccionCondicional.button.onClick.AddListener(() =>
                    {
                        fbAccionCondicional.EliminarBotonCondHijo();
                    });
                    lgBotones.Add(botonPanelDerechoHijo);
                }
                //Se agrega el boton del else
                gObjetoElse = poolBotones.ObtenerBoton(PoolBotones.TipoDeObjeto.botonPanelDerechoCondPadre);
                // The Else button gets a label only; it has no action and is not added to
                // lgBotones.
                gObjetoElse.GetComponent<FuncionesBotones>().buttonText.text = "Else";
                //Se guarda el valor de boton elsedonde se instancia el prefabElse
                ac.gBotonElse = gObjetoElse;
                gObjetoElse.transform.SetParent(bm.contentPanel.transform, false);
                gObjetoElse.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                for (int k = 0; k < ac.accionesNo.accionesBases.Count; k++)
                {
                    //Se devuelve la accion correspondiente
                    GameObject botonPanelDerechoHijo = poolBotones.ObtenerBoton(PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo);
                    //Se le asigna al padre para que se visualice adecuadamente
                    botonPanelDerechoHijo.transform.SetParent(bm.contentPanel.transform, false);
                    //Se le asignan las funciones necesarias al boton de la accion condicinal
                    FuncionesBotones fbAccionCondicional = botonPanelDerechoHijo.GetComponent<FuncionesBotones>();
                    //Se le cambia su tamaño para identificar que estan adentro del condicional
                    botonPanelDerechoHijo.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    AsignarFb(ac.accionesNo.accionesBases[k], fbAccionCondicional, bm, cr, botonPanelDerechoHijo);
                    fbAccionCondicional.accionCondicional = ac;
                    fbAccionCondicional.button.onClick.RemoveAllListeners();
                    //Se le asigna una funcion
                    fbAccionCondicional.button.onClick.AddListener(() =>
                    {
                        fbAccionCondicional.EliminarBotonCondHijo();
                    });
                    lgBotones.Add(botonPanelDerechoHijo);
                }
            }

        }
        // Always returns true.
        return true;
    }



}
