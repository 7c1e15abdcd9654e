/*
 * Checks delivery objectives, rewards and the crafting table's panel in the built scenes. The
 * scene 1 tests replay TutorialTests' command scripts up to Start, press it through Iniciar, and
 * play frames with JugarHasta until the expected effect shows, then let Asentar settle the rest.
 * The scene 51 tests either run a short program or call ComprobarObjetivo and the pending-reward
 * methods directly on data built in the test. The four tests that play the scene also assert that
 * no new exceptions were logged.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ObjetivosTests
{
    // Juega cuadros hasta que se cumple la condición (o un tope)
    private static bool JugarHasta(System.Func<bool> condicion)
    {
        // Plays at most 4000 frames, checking before each one; the last call reports whether the
        // condition held, so reaching the cap gives false and the caller's Assert.True fails.
        for (int i = 0; i < 4000 && !condicion(); i++) Host.PlayFrame();
        return condicion();
    }

    /// <summary>
    /// Runs the Start button's onClick listeners directly, so the test advances frames itself and
    /// can look at the game mid-turn, before Asentar.
    /// </summary>
    private static void Iniciar(Partida p) => p.Objetos.botonIniciar.GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void EntregarLoPedidoPoneLaMarcaVerdeYPasaAlSiguienteObjetivo()
    {
        Partida p = Escena.Construir(1);
        ObjetosEscena o = p.Objetos;
        TutorialTests.Jugar(p, TutorialTests.HastaIniciar1 + ";" + TutorialTests.Programa1);
        Assert.Contains("Leña □", p.Pantalla());

        Iniciar(p);
        Assert.True(JugarHasta(() => o.entrega.cumplioObjetivo));
        // The box shows filled while the turn is still playing; after Asentar the next objective,
        // which also asks for leña, shows it empty again.
        Assert.Contains("Leña ■", p.Pantalla());
        p.Asentar();

        Assert.Empty(p.ExcepcionesNuevas());
        Assert.Equal(1, o.entrega.iObjetivo);
        Assert.Equal("(2/5) Objetivo:", o.textoObjetivo.text);
        Assert.Contains("Leña □", p.Pantalla());
        Assert.StartsWith("Casa etapa 1", o.entrega.casaActual.name);
        Assert.Equal(o.objetivos[0], o.recompensa.objetivoActual);
        Assert.True(o.panelDialogo.activeSelf);
        Assert.Equal(21, o.dialogos.indiceDialogo);
    }

    [Fact]
    public void LaPalancaDaLaRecompensaYTomarlaLaDescuenta()
    {
        Partida p = Escena.Construir(1);
        ObjetosEscena o = p.Objetos;
        TutorialTests.Jugar(p, TutorialTests.HastaIniciar2 + ";" + TutorialTests.Programa2);
        Assert.True(o.panelRecompensas.activeSelf);
        Assert.Contains("Recompensas pendientes: Leña x2", p.Pantalla());

        Iniciar(p);
        // Waits until either chest has received something, the sign that the reward was handed
        // out.
        Assert.True(JugarHasta(() => o.cajaVerde.GetComponent<ControladorInventario>().ObjetosContenidos.Count
            + o.cajaRoja.GetComponent<ControladorInventario>().ObjetosContenidos.Count > 0));
        p.Asentar();

        Assert.Empty(o.recompensa.lRecompensasPendientes);
        Assert.Equal(1, o.robot.GetComponent<ControladorInventario>().ContarMaterial(Materiales.Objetos.Leña));
        p.Ejecutar("Cerrar");
        Assert.False(o.panelRecompensas.activeSelf);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void LaMesaMuestraSuInventarioSoloConLosBotonesEncendidos()
    {
        Partida p = Escena.Construir(51);
        ObjetosEscena o = p.Objetos;
        // Toma la roca de (2,0) y la deja en la mesa de (3,7)
        TutorialTests.Jugar(p, "clic Robot;paleta 4*2;paleta 1*7;paleta 6*2;paleta 8");
        Iniciar(p);
        p.Jugar(5);
        // A click on the table while the turn is still running must not open its panel.
        Host.Click(o.mesaCrear);
        Assert.False(o.panelInventarioMesa.activeSelf);
        p.Asentar();

        p.Ejecutar("clic Mesa");

        Assert.True(o.panelInventarioMesa.activeSelf);
        Assert.Equal(3, Partida.BotonesDe(o.crearOpcionesRecetas.contentOpciones.transform).Count);
        Assert.Contains("Panel Mesa:\n  Roca ■□□□\n  ? □□□□", p.Pantalla().Replace("\r", ""));
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Theory]
    [InlineData(1, 1, false)]
    [InlineData(2, 0, false)]
    [InlineData(2, 1, true)]
    [InlineData(3, 2, true)]
    public void ComprobarObjetivoCuentaCopiasYPideTodo(int lenas, int rocas, bool cumple)
    {
        Partida p = Escena.Construir(51);
        ObjetosEscena o = p.Objetos;
        // The objective needs two leña and one roca and replaces objetivos[0], the one a fresh
        // scene starts on: (1,1) lacks a leña, (2,0) lacks the roca, and (3,2) shows that extra
        // copies still fulfil it.
        Objetivo objetivo = ScriptableObject.CreateInstance<Objetivo>();
        objetivo.materialesNecesarios.Add(new Objetivo.MaterialNecesario { material = o.materiales["Leña"], cantidadRequerida = 2 });
        objetivo.materialesNecesarios.Add(new Objetivo.MaterialNecesario { material = o.materiales["Roca"], cantidadRequerida = 1 });
        o.entrega.objetivos[0] = objetivo;
        for (int i = 0; i < lenas; i++) o.entrega.ObjetosContenidosInput.Add(Object.Instantiate(o.materiales["Leña"].materialPrefab));
        for (int i = 0; i < rocas; i++) o.entrega.ObjetosContenidosInput.Add(Object.Instantiate(o.materiales["Roca"].materialPrefab));

        o.entrega.ComprobarObjetivo();

        Assert.Equal(cumple, o.entrega.cumplioObjetivo);
    }

    [Fact]
    public void LaEntregaRechazaUnMaterialQueNoSePide()
    {
        Partida p = Escena.Construir(51);
        ObjetosEscena o = p.Objetos;
        // Toma la roca de (2,0) y la deja mirando a la entrega de (3,0), que pide leña
        TutorialTests.Jugar(p, "clic Robot;paleta 4*2;paleta 6*2;paleta 8;Iniciar");

        Assert.Empty(p.ExcepcionesNuevas());
        Assert.Equal("Roca", o.robot.GetComponent<ControladorRobots>().gContenido.name);
        Assert.Empty(o.entrega.ObjetosContenidosInput);
        Assert.Equal(0, o.entrega.iObjetivo);
    }

    [Theory]
    [InlineData(1, 2, 1)]
    [InlineData(2, 1, 3)]
    [InlineData(6, 0, 0)]
    public void LasRecompensasPendientesSeDescuentan(int tomas, int quedan, int cantidadPrimera)
    {
        Partida p = Escena.Construir(51);
        ControladorRecompensa r = p.Objetos.recompensa;
        Objetivo.Recompensa lenas = new Objetivo.Recompensa { material = p.Objetos.materiales["Leña"], cantidadDada = 2 };
        r.OrganizarRecompensasPendientes(lenas);
        r.OrganizarRecompensasPendientes(new Objetivo.Recompensa { material = p.Objetos.materiales["Roca"], cantidadDada = 3 });

        // Each take removes one unit from the first pending reward and drops it at zero: one take
        // leaves leña 1 then roca 3, two leave only roca 3, and six, one more than the five units,
        // leave the list empty.
        for (int i = 0; i < tomas; i++) r.RetirarRecompensaPendiente();

        Assert.Equal(quedan, r.lRecompensasPendientes.Count);
        if (quedan > 0) Assert.Equal(cantidadPrimera, r.lRecompensasPendientes[0].cantidadDada);
        // The caller's Recompensa still holds 2, so the pending list counts down its own copy.
        Assert.Equal(2, lenas.cantidadDada);
    }
}
