using System.Linq;
using Xunit;

// Bloques si y ciclo, armados y ejecutados en juego libre.
public class CondicionalesTests
{
    // Si (o Ciclo con while/for) sobre el objeto, con Arriba en su lista Si y, tras el botón No,
    // Derecha (en el if su lista No; en un ciclo el programa que sigue al ciclo).
    private static Partida Programar(string bloque, string objeto, int condicion, string valor)
    {
        Partida p = Escena.Construir(51);
        p.Ejecutar("clic Robot");
        if (bloque == "if") p.Ejecutar("Si");
        else foreach (string c in new[] { "Ciclo", bloque, "Confirmar" }) p.Ejecutar(c);
        foreach (string c in new[] { "Objeto", objeto, "elegir condicion " + condicion, "elegir " + valor, "Confirmar", "paleta 1", "No", "paleta 4" })
            p.Ejecutar(c);
        return p;
    }

    private static string Programa(Partida p) => string.Join("|", Partida.BotonesDe(p.Objetos.contenidoPrograma).Select(b => Pantalla.Etiqueta(b.gameObject)));

    private static string Lugar(Partida p)
    {
        ControladorObjetos co = p.Objetos.robot.GetComponent<ControladorObjetos>();
        return co.indiceLinea + "," + co.indiceCasilla;
    }

    [Fact]
    public void Si_RehusaConfirmarHastaTenerLosTres_YLlenaLasRamasSiYNo()
    {
        Partida p = Escena.Construir(51);
        foreach (string c in new[] { "clic Robot", "Si", "Confirmar", "Objeto", "clic Robot", "elegir condicion 1", "Confirmar",
                                     "elegir enteros 3", "elegir enteros 0", "Confirmar" })
            p.Ejecutar(c);
        // Sin valor (o de vuelta en el marcador del desplegable) Confirmar no hace nada
        Assert.True(p.Objetos.panelCondicion.activeSelf);
        Assert.Equal("", Programa(p));

        // Otro objeto trae otra condición: sin elegirla de nuevo (y su valor) Confirmar tampoco pasa
        foreach (string c in new[] { "elegir enteros 3", "Objeto", "clic Robot", "Confirmar" }) p.Ejecutar(c);
        Assert.True(p.Objetos.panelCondicion.activeSelf);

        foreach (string c in new[] { "elegir condicion 1", "elegir enteros 3", "Confirmar" }) p.Ejecutar(c);
        Assert.Equal("if|Else", Programa(p));
        Assert.Equal("Energía 19", p.Objetos.textoEnergia.text); // el if cuesta 1 de la lista Si
        foreach (string c in new[] { "paleta 1", "paleta 1", "No", "paleta 4" }) p.Ejecutar(c);

        Assert.Equal("if|Arriba|Arriba|Else|Derecha", Programa(p));
        Assert.Equal("Energía 19", p.Objetos.textoEnergia.text);
        AccionCondicional si = p.Objetos.robot.GetComponent<ButtonManager>().aAccionesSelec.OfType<AccionCondicional>().Single();
        Assert.Equal(1, si.iCantEnergia);
        Assert.Equal(17, si.accionesSi.iCantEnergiaRestante);
        Assert.Equal(2, Assert.IsType<CondicionRobot>(si.condicion).iEvaluar); // opción 3 del desplegable = 2
        Assert.Equal(new[] { AccionBase.Acciones.Mover }, si.accionesNo.accionesBases.Select(a => a.accion));
        Assert.Empty(p.ExcepcionesNuevas());
    }

    // Cada tipo de objeto con cada entrada de valor; Si lleva al robot a 0,1, No a 1,0
    [Theory]
    [InlineData("clic Robot", 1, "enteros 5", "0,1")]      // energía 19 >= 4
    [InlineData("clic Robot", 2, "materiales Leña", "1,0")] // no lleva leña
    [InlineData("casilla 0 5", 2, "materiales Hacha", "0,1")]
    [InlineData("casilla 0 4", 1, "booleano 1", "0,1")]   // True: libre
    [InlineData("casilla 0 4", 1, "booleano 2", "1,0")]   // False: ocupada
    [InlineData("clic Arbol", 2, "enteros 4", "1,0")]     // vida 3 < 3
    [InlineData("clic Arbol", 4, "enteros 4", "0,1")]     // vida 3 == 3
    [InlineData("clic Mena", 3, "enteros 3", "0,1")]      // vida 3 > 2
    [InlineData("clic Mesa", 1, "materiales Leña", "1,0")] // Igual: la mesa está vacía
    [InlineData("clic Mesa", 2, "materiales Leña", "0,1")] // Diferente
    [InlineData("clic CajaVerde", 3, "booleano 1", "0,1")] // Vacía
    [InlineData("clic Mesa", 5, "booleano 1", "1,0")]      // Llena
    // Con False en el desplegable, lo contrario
    [InlineData("clic Robot", 3, "booleano 2", "0,1")]     // InventarioLleno
    [InlineData("clic Arbol", 1, "booleano 2", "0,1")]     // EstadoActual: el árbol no está para interactuar
    [InlineData("clic CajaVerde", 3, "booleano 2", "1,0")] // Vacía
    [InlineData("clic Mesa", 5, "booleano 2", "0,1")]      // Llena
    public void Si_AlEjecutarCorreLaRamaDeSuCondicion(string objeto, int condicion, string valor, string lugar)
    {
        Partida p = Programar("if", objeto, condicion, valor);
        Assert.Equal("if|Arriba|Else|Derecha", Programa(p));
        p.Ejecutar("Iniciar");
        Assert.Equal(lugar, Lugar(p));
        Assert.Empty(p.ExcepcionesNuevas());
    }

    // Un if después de un ciclo: sus hijos van bajo el if, no entre los del ciclo, y elegir una
    // condición antes del objeto no cambia la del ciclo
    [Fact]
    public void SiDespuesDeUnCiclo_SusHijosVanBajoElSiYElCicloGuardaSuCondicion()
    {
        Partida p = Programar("while", "clic Robot", 1, "enteros 5");
        foreach (string c in new[] { "paleta 11", "Condición", "elegir condicion 2", "Objeto", "clic Robot", "elegir condicion 1",
                                     "elegir enteros 2", "Confirmar", "paleta 3", "No", "paleta 5" })
            p.Ejecutar(c);

        Assert.Equal("while|Arriba|Derecha|if|Izquierda|Else|Girar izq", Programa(p));
        AccionCiclo ciclo = p.Objetos.robot.GetComponent<ButtonManager>().aAccionesSelec.OfType<AccionCiclo>().Single();
        Assert.Equal(CondicionRobot.TipoCondicion.EnergiaSuficiente, ciclo.condicion.ObtenerTipoCondicion());
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Theory]
    [InlineData("while", "clic Robot", 1, "enteros 5", "1,7")]  // sube hasta que la energía baja de 4, luego Derecha
    [InlineData("for", "casilla 0 1", 1, "booleano 1", "1,1")]  // una vuelta: el robot ocupa la casilla
    [InlineData("while", "casilla 6 7", 1, "booleano 1", "0,7")] // siempre libre: termina sin energía, Derecha no se paga
    public void Ciclo_RepiteSuCuerpoYTermina(string tipo, string objeto, int condicion, string valor, string lugar)
    {
        Partida p = Programar(tipo, objeto, condicion, valor);
        Assert.Equal(tipo + "|Arriba|Derecha", Programa(p));
        AccionCiclo ciclo = p.Objetos.robot.GetComponent<ButtonManager>().aAccionesSelec.OfType<AccionCiclo>().Single();
        Assert.Single(ciclo.accionesSi.accionesBases);
        p.Ejecutar("Iniciar");
        Assert.Equal(lugar, Lugar(p));
        Assert.Null(p.Objetos.turnos.iniciarCoroutine);
        Assert.Empty(p.ExcepcionesNuevas());
    }
}
