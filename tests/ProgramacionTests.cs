/*
 * Programs a robot through Partida commands and checks the program rows, energy and if panel that
 * result. Jugar builds a scene and runs the commands in order, and Ver reads one section of
 * Pantalla.Resumen. ConIf is the shared script for the if tests, started after one Arriba. Each
 * action here costs 1 of the robot's 20 energy when added and gives it back when removed. Several
 * tests reselect the robot before removing, to check that each program button still removes its
 * own action.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Elegir un robot y armar su programa (acciones, Crear, if y sus hijos).
public class ProgramacionTests
{
    /// <summary>
    /// Scene 51 is free play; scene 48 also has a second, red robot.
    /// </summary>
    private static Partida Jugar(int inicio, params string[] comandos)
    {
        Partida p = Escena.Construir(inicio);
        foreach (string c in comandos) p.Ejecutar(c);
        return p;
    }

    private static string Ver(Partida p, string parte) => Pantalla.Resumen(p.Objetos)[parte];

    private static ControladorRobots Robot(Partida p) => p.Objetos.robot.GetComponent<ControladorRobots>();

    // Un if sobre el robot (energía >= 1) con Abajo e Izquierda en Si y Derecha en No
    private static readonly string[] ConIf =
    {
        "clic Robot", "paleta 1", "paleta 11", "Objeto", "tablero 0 0", "elegir condicion 1", "elegir enteros 2",
        "Confirmar", "paleta 2", "paleta 3", "No", "paleta 4"
    };

    [Fact]
    public void ElegirRobot_MuestraSuFlechaPaletaProgramaYEnergia()
    {
        // The red robot is chosen and given Arriba first, so the asserts show that arrow, palette,
        // program and energy follow the last robot picked, while the red one keeps only what it
        // has left after paying.
        Partida p = Jugar(48, "clic RobotRojo", "paleta 1", "clic Robot");
        ControladorRobots rojo = GameObject.FindGameObjectsWithTag("Player").Select(g => g.GetComponent<ControladorRobots>()).First(r => r != Robot(p));

        Assert.Same(Robot(p), p.Objetos.movimiento.cr);
        Assert.True(Robot(p).gFlecha.activeSelf);
        Assert.False(rojo.gFlecha.activeSelf);
        Assert.Equal(string.Join(" | ", Robot(p).listaAccionesRobot.accionesPorDefecto.Select(a => a.sAccion)), Ver(p, "paleta"));
        Assert.Equal("", Ver(p, "programa"));
        Assert.Equal("Energía 20", Ver(p, "energía"));
        Assert.Equal(19, rojo.iCantEnergia);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void AgregarAccion_VaAlFinalYCobraSuCosto()
    {
        // Three actions at 1 each take the robot from 20 to 17.
        Partida p = Jugar(51, "clic Robot", "paleta 1", "paleta 4", "paleta 5");

        Assert.Equal("Arriba | Derecha | Girar izq", Ver(p, "programa"));
        Assert.Equal("Energía 17", Ver(p, "energía"));
        Assert.Equal(17, Robot(p).iCantEnergia);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void SinEnergia_NoSeAgregaNada()
    {
        Partida p = Jugar(51, "clic Robot");
        // EnergiaRobot presses of paleta 2 spend all the energy at 1 each, so the final Arriba
        // finds 0 and is refused.
        for (int i = 0; i < Escena.EnergiaRobot; i++) p.Ejecutar("paleta 2");
        p.Ejecutar("paleta 1");

        Assert.Equal(Escena.EnergiaRobot, Robot(p).buttonManager.aAccionesSelec.Count);
        Assert.DoesNotContain("Arriba", Ver(p, "programa"));
        Assert.Equal(0, Robot(p).iCantEnergia);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void QuitarAccion_SaleDelProgramaYDevuelveSuCosto()
    {
        // Program buttons count from 1, so programa 2 is Derecha; removing it refunds 1, from 17
        // back to 18.
        Partida p = Jugar(51, "clic Robot", "paleta 1", "paleta 4", "paleta 5", "programa 2");

        Assert.Equal("Arriba | Girar izq", Ver(p, "programa"));
        Assert.Equal("Energía 18", Ver(p, "energía"));
        Assert.Equal(18, Robot(p).iCantEnergia);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    // Tras volver a elegir el robot (dos veces) cada botón quita su propia acción
    [Theory]
    [InlineData("programa 2", "Arriba | Girar izq | Tomar")]
    public void TrasReelegir_CadaBotonQuitaSuAccion(string clic, string queda)
    {
        // Four actions leave 16; removing Derecha after reselecting twice refunds 1 to give 17.
        Partida p = Jugar(51, "clic Robot", "paleta 1", "paleta 4", "paleta 5", "paleta 7", "clic Robot", "clic Robot", clic);

        Assert.Equal(queda, Ver(p, "programa"));
        Assert.Equal(17, Robot(p).iCantEnergia);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Theory]
    [InlineData(false, "Arriba | if |     Izquierda | Else |     Derecha")]
    [InlineData(true, "Arriba | if |     Abajo | Else |     Derecha")]
    public void TrasReelegir_CadaHijoQuitaSuAccion(bool segundo, string queda)
    {
        Partida p = Jugar(51, ConIf);
        p.Ejecutar("clic Robot");
        // Rows include the if and Else headers: Arriba, if, Abajo, Izquierda, Else, Derecha, so
        // programa 3 is Abajo and programa 4 is Izquierda.
        p.Ejecutar(segundo ? "programa 4" : "programa 3");

        Assert.Equal(queda, Ver(p, "programa"));
        AccionCondicional si = (AccionCondicional)Robot(p).buttonManager.aAccionesSelec[1];
        Assert.Single(si.accionesSi.accionesBases);
        Assert.Equal("Energía 17", Ver(p, "energía"));
        Assert.Empty(p.ExcepcionesNuevas());
    }

    // Los hijos de un ciclo también: tras volver a elegir el robot cada uno quita su propia acción
    [Fact]
    public void TrasReelegir_CadaHijoDelCicloQuitaSuAccion()
    {
        // paleta 12 adds a loop whose kind is picked with while and Confirmar; the rows are while,
        // Arriba, Abajo, Izquierda, so programa 2 removes Arriba.
        Partida p = Jugar(51, "clic Robot", "paleta 12", "while", "Confirmar", "Objeto", "tablero 0 0", "elegir condicion 1",
            "elegir enteros 2", "Confirmar", "paleta 1", "paleta 2", "paleta 3", "clic Robot", "programa 2");

        Assert.Equal("while |     Abajo |     Izquierda", Ver(p, "programa"));
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void Crear_ConRecetaSeAgregaYCancelarNoAgregaNada()
    {
        // The second Crear is cancelled from the recipe panel, so only Crear and Arriba are paid
        // (20 - 2 = 18); receta 1 picks recetas[0].
        Partida p = Jugar(51, "clic Robot", "paleta 10", "receta 1", "paleta 10", "Cancelar", "paleta 1");

        Assert.Equal("Crear | Arriba", Ver(p, "programa"));
        AccionInteractuar crear = (AccionInteractuar)Robot(p).buttonManager.aAccionesSelec[0];
        Assert.Same(p.Objetos.recetas[0], crear.receta);
        Assert.Equal(18, Robot(p).iCantEnergia);
        Assert.False(p.Objetos.panelCreacion.activeInHierarchy);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void QuitarHijo_SaleDeSuRamaYDevuelveSuEnergia()
    {
        Partida p = Jugar(51, ConIf);
        AccionCondicional si = (AccionCondicional)Robot(p).buttonManager.aAccionesSelec[1];
        // Row 6 is Derecha, the only action in the No branch; that branch's budget returns to 19,
        // the robot's energy after Arriba.
        p.Ejecutar("programa 6");

        Assert.Equal("Arriba | if |     Abajo |     Izquierda | Else", Ver(p, "programa"));
        Assert.Empty(si.accionesNo.accionesBases);
        Assert.Equal(19, si.accionesNo.iCantEnergiaRestante);
        Assert.Equal("Energía 19", Ver(p, "energía"));
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void PanelIf_MuestraLaCondicionYEliminarQuitaElIf()
    {
        Partida p = Jugar(51, ConIf);
        // Clicking the if row opens its info panel instead of removing it; Confirmar closes it
        // unchanged, and Eliminar removes the if with both branches.
        p.Ejecutar("programa 2");
        ControladorPanelIfDerecho info = p.Objetos.panelIfDerecho;

        Assert.True(p.Objetos.panelInfoIf.activeInHierarchy);
        Assert.Equal("Robot", info.textoCasillaObjeto.text);
        Assert.Equal("EnergiaSuficiente", info.textoCasillaCondicion.text);
        p.Ejecutar("Confirmar");
        Assert.False(p.Objetos.panelInfoIf.activeInHierarchy);
        p.Ejecutar("programa 2");
        p.Ejecutar("Eliminar");

        Assert.Equal("Arriba", Ver(p, "programa"));
        Assert.Equal("Energía 19", Ver(p, "energía"));
        Assert.False(p.Objetos.panelInfoIf.activeInHierarchy);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    // El valor que se muestra es el del if: un material, o el booleano aunque un if anterior tuviera material
    [Fact]
    public void PanelIf_MuestraElValorDeSuCondicion()
    {
        // The first if checks the rock's cell (2,0) against a material; once it is removed, a
        // second if on cell (0,1) with the second boolean option must show False, not the earlier
        // Roca.
        Partida p = Jugar(51, "clic Robot", "paleta 11", "Objeto", "casilla 2 0", "elegir condicion 2", "elegir materiales 2", "Confirmar", "programa 1");
        Assert.Equal("Roca", p.Objetos.panelIfDerecho.textoCasillaValor.text);
        foreach (string c in new[] { "Eliminar", "paleta 11", "Objeto", "casilla 0 1", "elegir condicion 1", "elegir booleano 2", "Confirmar", "programa 1" }) p.Ejecutar(c);

        Assert.Equal("CasillaLibre", p.Objetos.panelIfDerecho.textoCasillaCondicion.text);
        Assert.Equal("False", p.Objetos.panelIfDerecho.textoCasillaValor.text);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    // Poner el if no cobra al robot: al eliminarlo queda con la energía que tiene, también
    // si antes se quitó una acción del programa
    [Theory]
    [InlineData(false, 19)]
    [InlineData(true, 20)]
    public void EliminarIf_DejaLaEnergiaDelRobot(bool quitarArriba, int energia)
    {
        Partida p = Jugar(51, ConIf);
        if (quitarArriba) p.Ejecutar("programa 1");
        // With Arriba removed first, refunding 1 to reach 20, the if moves up to row 1, so the
        // same index now opens its panel.
        p.Ejecutar(quitarArriba ? "programa 1" : "programa 2");
        p.Ejecutar("Eliminar");

        Assert.Equal(quitarArriba ? "" : "Arriba", Ver(p, "programa"));
        Assert.Equal(energia, Robot(p).iCantEnergia);
        Assert.Equal("Energía " + energia, Ver(p, "energía"));
        Assert.Empty(p.ExcepcionesNuevas());
    }
}
