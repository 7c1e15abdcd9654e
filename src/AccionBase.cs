using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base de las acciones que se programan en un robot. Cada boton del panel derecho tiene su propia
/// copia (Clonar), con su boton en gBoton y el tipo de pool de donde salio.
/// </summary>
public abstract class AccionBase : ScriptableObject
{
    public enum Acciones
    {
        Mover,
        RotarIzq,
        RotarDer,
        Tomar,
        Dejar,
        Talar,
        Minar,
        Pulsar,
        Crear,
        Si,
        Ciclo
    }

    // Texto que se muestra en el boton
    public string sAccion;
    public Acciones accion;
    public PoolBotones.TipoDeObjeto poolTipoObjeto;
    public GameObject gBoton;
    // Energia que cuesta la accion
    public int iCantEnergia;
    public ControladorTablero controladorTablero;
    public ControladorMovimiento controladorMovimiento;

    // Cuantas acciones pudo pagar la ultima llamada a EjecutarAcciones
    protected int iAccionesPagadas;

    public abstract IEnumerator Ejecutar(ControladorRobots robot);

    /// <summary>
    /// Crea una instancia nueva de la misma clase con los valores de esta; las subclases copian
    /// ademas los suyos.
    /// </summary>
    public virtual AccionBase Clonar()
    {
        AccionBase clon = (AccionBase)CreateInstance(GetType());
        clon.name = name;
        clon.sAccion = sAccion;
        clon.accion = accion;
        clon.poolTipoObjeto = poolTipoObjeto;
        clon.gBoton = gBoton;
        clon.iCantEnergia = iCantEnergia;
        clon.controladorTablero = controladorTablero;
        clon.controladorMovimiento = controladorMovimiento;
        return clon;
    }

    /// <summary>
    /// Saca la accion del programa del robot, devuelve su boton al pool y le devuelve al robot la
    /// energia que se le cobro al agregarla.
    /// </summary>
    public virtual void EliminarBoton(ButtonManager bm, PoolBotones pool, ControladorRobots cr)
    {
        bm.aAccionesSelec.Remove(this);
        DevolverBoton(pool, poolTipoObjeto, gBoton, cr);
        cr.iCantEnergia += iCantEnergia;
        controladorMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        controladorMovimiento.ActualizarEnergiaInfoPantalla(cr.iCantEnergia);
    }

    /// <summary>
    /// Saca la accion de la lista Si o No de la condicional; su costo vuelve a la energia de esa
    /// lista.
    /// </summary>
    public void EliminarBotonCondicional(ButtonManager bm, PoolBotones pool, AccionCondicional accionCondicional, ControladorRobots cr)
    {
        if (accionCondicional.accionesSi.accionesBases.Contains(this))
        {
            QuitarDeBloque(accionCondicional.accionesSi, pool, cr, cr.cAcciones.bAgregarSiNo);
        }
        else if (accionCondicional.accionesNo.accionesBases.Contains(this))
        {
            QuitarDeBloque(accionCondicional.accionesNo, pool, cr, !cr.cAcciones.bAgregarSiNo);
        }
    }

    /// <summary>
    /// Saca la accion del cuerpo del ciclo; su costo vuelve a la energia del cuerpo.
    /// </summary>
    public void EliminarBotonCiclo(ButtonManager bm, PoolBotones pool, AccionCiclo accionCiclo, ControladorRobots cr)
    {
        if (accionCiclo.accionesSi.accionesBases.Contains(this))
        {
            QuitarDeBloque(accionCiclo.accionesSi, pool, cr, cr.cAcciones.bAgregarSiNo);
        }
    }

    // bMostrar: la lista es la que se esta editando, entonces la barra de energia pasa a ser la suya
    private void QuitarDeBloque(BloqueAcciones bloque, PoolBotones pool, ControladorRobots cr, bool bMostrar)
    {
        bloque.accionesBases.Remove(this);
        bloque.iCantEnergiaRestante += iCantEnergia;
        // Los botones hijos siempre salen del pool de hijos
        DevolverBoton(pool, PoolBotones.TipoDeObjeto.botonPanelDerechoCondHijo, gBoton, cr);
        if (bMostrar)
        {
            FindAnyObjectByType<ControladorMovimiento>().ActualizarEnergiaInfoPantalla(bloque.iCantEnergiaRestante);
        }
    }

    // Devuelve el boton al pool y lo saca de la lista de botones del panel derecho
    protected void DevolverBoton(PoolBotones pool, PoolBotones.TipoDeObjeto tipo, GameObject boton, ControladorRobots cr)
    {
        if (boton == null) return;
        cr.cAcciones.lgBotones.Remove(boton);
        pool.DevolverBoton(tipo, boton);
    }

    /// <summary>
    /// Termina de quitar un if o un ciclo como lo hace ControladorPanelIfDerecho.BotonEliminarPanelIf:
    /// se liberan los botones, se vuelve a seleccionar el robot y se cierra el panel de info.
    /// </summary>
    protected void TerminarEliminarBloque(ControladorRobots cr)
    {
        controladorMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        cr.bHabiaAccionCondicional = false;
        controladorMovimiento.PulsarActivarBotones();
        cr.OnMouseDown();
        FindAnyObjectByType<ControladorCondicional>().controladorPanelIfDerecho.panelMenuIfInfo.SetActive(false);
    }

    /// <summary>
    /// Ejecuta las acciones en orden pagando cada una con la energia del robot, como ControladorTurnos:
    /// la que cuesta mas que la energia que queda se salta.
    /// </summary>
    protected IEnumerator EjecutarAcciones(List<AccionBase> acciones, ControladorRobots robot)
    {
        iAccionesPagadas = 0;
        foreach (AccionBase accionHija in acciones)
        {
            if (robot.iCantEnergia >= accionHija.iCantEnergia)
            {
                robot.iCantEnergia -= accionHija.iCantEnergia;
                controladorMovimiento.ActualizarEnergiaInfoPantalla(robot.iCantEnergia);
                iAccionesPagadas++;
                yield return accionHija.Ejecutar(robot);
            }
        }
    }
}
