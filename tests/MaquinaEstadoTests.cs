using UnityEngine;
using Xunit;

/// <summary>
/// La pieza con MaquinaEstado se mueve una casilla al empezar y después queda quieta.
/// </summary>
public class MaquinaEstadoTests
{
    [Fact]
    public void AlEmpezarLaPiezaAvanzaUnaCasillaYQuedaQuieta()
    {
        Partida p = Escena.Construir(51);
        ObjetosEscena o = p.Objetos;
        // La escena la pone en (5,5) mirando a la izquierda: termina en (4,5)
        Assert.Equal(o.pieza, o.Casilla(4, 5).gContenido);
        Assert.Null(o.Casilla(5, 5).gContenido);
        p.Ejecutar("esperar 3");
        Assert.Equal(o.pieza, o.Casilla(4, 5).gContenido);
        Assert.IsType<EstadoIdle>(o.pieza.GetComponent<MaquinaEstado>().estadoActual);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void IniciarMovimientoMueveLaPiezaIgual()
    {
        Partida p = Escena.Construir(51);
        ObjetosEscena o = p.Objetos;
        o.pieza.GetComponent<MaquinaEstado>().IniciarMovimiento(ControladorMovimiento.DireccionMovimiento.Abajo, o.tablero, o.pieza.GetComponent<ControladorObjetos>());
        p.Ejecutar("esperar 3");
        Assert.Equal(o.pieza, o.Casilla(4, 4).gContenido);
        Assert.Null(o.Casilla(4, 5).gContenido);
    }

    [Fact]
    public void ContraElBordeOUnaCasillaOcupadaLaPiezaSeQueda()
    {
        Partida p = Escena.Construir(51);
        ObjetosEscena o = p.Objetos;
        MaquinaEstado maquina = o.pieza.GetComponent<MaquinaEstado>();
        ControladorObjetos pieza = o.pieza.GetComponent<ControladorObjetos>();
        // De (4,5) sube a (4,7), la última casilla de su línea
        foreach (var d in new[] { ControladorMovimiento.DireccionMovimiento.Arriba, ControladorMovimiento.DireccionMovimiento.Arriba })
        {
            maquina.IniciarMovimiento(d, o.tablero, pieza);
            p.Ejecutar("esperar 3");
        }
        Assert.Equal(o.pieza, o.Casilla(4, 7).gContenido);
        // Borde: más arriba no hay casilla; ocupada: a la izquierda está la mesa de crear
        foreach (var d in new[] { ControladorMovimiento.DireccionMovimiento.Arriba, ControladorMovimiento.DireccionMovimiento.Izquierda })
        {
            maquina.IniciarMovimiento(d, o.tablero, pieza);
            p.Ejecutar("esperar 3");
            Assert.Equal(o.pieza, o.Casilla(4, 7).gContenido);
        }
        Assert.Equal(o.mesaCrear, o.Casilla(3, 7).gContenido);
        Assert.IsType<EstadoIdle>(maquina.estadoActual);
    }
}
