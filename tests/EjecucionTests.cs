using System.Linq;
using UnityEngine;
using Xunit;

// Ejecutar los programas, desde el juego libre (diálogo 51)
public class EjecucionTests
{
    private static Partida Nueva() => Escena.Construir(51);

    // Selecciona el robot, le arma el programa (acciones y recetas) y pulsa Iniciar
    private static Partida Correr(Partida p, params object[] partes)
    {
        p.Ejecutar("clic Robot");
        foreach (string c in partes.SelectMany(o => o as string[] ?? new[] { (string)o }).Append("Iniciar")) p.Ejecutar(c);
        return p;
    }

    private static string[] Repetir(string accion, int n) => Enumerable.Repeat(accion, n).ToArray();

    private static ControladorRobots Robot(Partida p) => p.Objetos.robot.GetComponent<ControladorRobots>();

    private static string Casilla(Partida p, int l, int c) => Pantalla.Nombre(p.Objetos.Casilla(l, c).gContenido);

    private static void EnCasilla(Partida p, int l, int c, GameObject go)
    {
        ControladorObjetos co = go.GetComponent<ControladorObjetos>();
        Assert.Equal((l, c), (co.indiceLinea, co.indiceCasilla));
        Assert.Same(go, p.Objetos.Casilla(l, c).gContenido);
    }

    private static string Inventario(Partida p) => string.Join(",", Robot(p).cInventario.ObjetosContenidos.Select(Pantalla.Nombre));

    private static GameObject Nuevo(Partida p, string m)
    {
        GameObject go = Object.Instantiate(p.Objetos.materiales[m].materialPrefab);
        go.SetActive(false);
        return go;
    }

    // Materiales nuevos, guardados en el inventario del robot
    private static void Cargar(Partida p, string materiales) => Robot(p).cInventario.ObjetosContenidos.AddRange(
        materiales.Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(m => Nuevo(p, m)));

    // Talar y minar sin herramienta no hacen nada; pisa el hacha y voltea el árbol en tres golpes
    private static readonly string[] Talar = new[] { "Derecha" }.Concat(Repetir("Arriba", 5))
        .Concat(new[] { "Girar der", "Talar", "Minar", "Izquierda", "Arriba", "Girar der" }).Concat(Repetir("Talar", 3)).ToArray();

    // Iniciar antes de tocar un robot también corre el turno y deja los botones encendidos
    [Fact]
    public void IniciarSinRobotElegido_TerminaElTurno()
    {
        Partida p = Nueva();
        p.Ejecutar("Iniciar");
        Assert.Null(p.Objetos.turnos.iniciarCoroutine);
        Correr(p, "Arriba");
        EnCasilla(p, 0, 1, p.Objetos.robot);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void Iniciar_CorreElProgramaYTerminaElTurno()
    {
        Partida p = Correr(Nueva(), "Arriba", "Derecha");
        EnCasilla(p, 1, 1, p.Objetos.robot);
        Assert.Contains("Programa: (vacío)", p.Pantalla());
        Assert.Equal(Escena.EnergiaRobot, Robot(p).iCantEnergia);
        Assert.Null(p.Objetos.turnos.iniciarCoroutine);
        Assert.True(p.Objetos.movimiento.bPulsarBoton && !p.Objetos.movimiento.bPulsarRobot); // botones encendidos
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void Mover_BordeChoqueYRecogerMaterial()
    {
        // Borde, borde, ..., pisa la roca, choca con la entrega
        Partida p = Correr(Nueva(), "Izquierda", "Abajo", "Arriba", "Derecha", "Derecha", "Abajo", "Derecha", "Izquierda");
        EnCasilla(p, 1, 0, p.Objetos.robot);
        Assert.Equal("Roca", Inventario(p));
        Assert.Null(p.Objetos.Casilla(2, 0).gContenido);
        Assert.Equal("Entrega", Casilla(p, 3, 0));
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void Rotar_CambiaLaDireccion()
    {
        Partida p = Correr(Nueva(), "Girar izq");
        Assert.Equal(ControladorMovimiento.DireccionMovimiento.Abajo, Robot(p).direccionRotaciones);
        Correr(p, Repetir("Girar der", 3));
        Assert.Equal(ControladorMovimiento.DireccionMovimiento.Derecha, Robot(p).direccionRotaciones);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void TomarYDejar_MaterialCasillaMesaYHerramienta()
    {
        // Toma la roca, la deja y la vuelve a tomar; en la mesa la deja, la toma y la deja
        Partida p = Correr(Nueva(), "Derecha", "Girar der", "Girar der", "Tomar", "Dejar", "Tomar", "Derecha",
            Repetir("Arriba", 7), "Dejar", "Tomar", "Dejar");
        EnCasilla(p, 2, 7, p.Objetos.robot);
        Assert.Equal("", Inventario(p));
        Assert.Contains("Inventario en pantalla: ? □□□□ | ? □□□□", p.Pantalla());
        Assert.Equal("Roca", Pantalla.Nombre(p.Objetos.mesaCrear.GetComponent<ControladorMesas>().gObjetoContenido));
        // El hacha, mirándola desde arriba
        Correr(p, "Izquierda", "Izquierda", "Abajo", "Girar der", "Tomar");
        Assert.Same(p.Objetos.hacha, Robot(p).gHerramienta);
        Assert.Null(p.Objetos.Casilla(0, 5).gContenido);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void Dejar_EnLaEntregaCuentaLoPedido()
    {
        Partida p = Correr(Correr(Nueva(), Talar), "Abajo", "Derecha", "Derecha", "Arriba", Repetir("Abajo", 6), "Dejar", "Dejar");
        // La leña cumplió el objetivo; la roca no se pide y queda en el robot
        Assert.Equal("Roca", Inventario(p));
        Assert.Contains("(2/5) Objetivo:", p.Pantalla());
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void TalarYMinar_SinConYConOtraHerramienta()
    {
        Partida p = Correr(Nueva(), Talar);
        Assert.Same(p.Objetos.hacha, Robot(p).gHerramienta);
        Assert.Equal("Leña", Casilla(p, 2, 6));
        // El fin del turno levanta el árbol
        Assert.True(p.Objetos.arbol.activeSelf);
        Assert.Equal(3, p.Objetos.arbol.GetComponent<ControladorRecolectables>().vida);
        Assert.Empty(p.ExcepcionesNuevas());
        // Con el hacha, minar la mena no le quita vida
        Correr(p, "Abajo", Repetir("Derecha", 3), "Arriba", "Derecha", "Minar");
        EnCasilla(p, 4, 6, p.Objetos.robot);
        Assert.False(p.Objetos.mena.GetComponentInChildren<ControladorVidas>(true).gameObject.activeSelf);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void Pulsar_LaRecompensaVaAlCofreYElTurnoLoVacia()
    {
        // Lleva dos clases; la leña del cofre cabe porque ya lleva leña
        Partida p = Nueva();
        Cargar(p, "Roca,Leña");
        p.Objetos.recompensa.OrganizarRecompensasPendientes(new Objetivo.Recompensa { material = p.Objetos.materiales["Leña"], cantidadDada = 3 });
        Correr(p, Repetir("Arriba", 3), Repetir("Derecha", 4), "Girar der", "Girar der", "Pulsar", "Pulsar", "Abajo", "Girar der", "Tomar");
        Assert.Equal("Leña,Roca,Leña", Inventario(p));
        Assert.Equal(2, p.Objetos.recompensa.lRecompensasPendientes[0].cantidadDada);
        // La otra leña quedó en el cofre y el fin del turno lo vació
        Assert.Empty(p.Objetos.cajaVerde.GetComponent<ControladorInventario>().ObjetosContenidos);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void Crear_SinMaterialesNadaYConEllosElTablon()
    {
        Partida p = Correr(Correr(Nueva(), Talar), "Abajo", "Derecha", "Derecha", "Arriba", "Arriba", "Crear", "receta 2", "Crear", "receta 1");
        Assert.Equal("Tablon", Inventario(p));
        Assert.Empty(p.Objetos.mesaCrear.GetComponent<ControladorInventario>().ObjetosContenidos);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    // Lleva el tablón que gasta el hacha: queda llevando la otra leña y la deja en la mesa
    [Fact]
    public void CrearHerramienta_ConLoQueLlevaYDespuesDejar()
    {
        Partida p = Nueva();
        Robot(p).AgregarObjeto(Nuevo(p, "Tablon"));
        Cargar(p, "Leña,Leña");
        Correr(p, Repetir("Arriba", 4), "Derecha", "Derecha", Repetir("Arriba", 3), "Girar der", "Girar der", "Crear", "receta 2", "Dejar");
        Assert.Equal("Hacha", Pantalla.Nombre(Robot(p).gHerramienta));
        Assert.Equal("", Inventario(p));
        Assert.Null(Robot(p).gContenido);
        Assert.Equal("Leña", Pantalla.Nombre(p.Objetos.mesaCrear.GetComponent<ControladorMesas>().gObjetoContenido));
        Assert.Null(p.Objetos.turnos.iniciarCoroutine);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void SegundoRobot_SeUneAlTurnoConSuPrograma()
    {
        Partida p = Escena.Construir(48);
        foreach (string c in new[] { "esperar 2", "clic RobotRojo", "Siguiente", "Siguiente", "Arriba", "Derecha", "Izquierda" }) p.Ejecutar(c);
        Correr(p, "Arriba");
        GameObject rojo = GameObject.FindGameObjectsWithTag("Player").Single(g => g != p.Objetos.robot);
        Assert.Equal(Color.red, rojo.GetComponent<Renderer>().material.color);
        // El rojo choca con su cofre, no pasa del borde y va a la izquierda
        EnCasilla(p, 5, 0, rojo);
        EnCasilla(p, 0, 1, p.Objetos.robot);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void Energia_LaAccionQueNoSePuedePagarSeSalta()
    {
        Partida p = Nueva();
        foreach (string c in new[] { "clic Robot", "Arriba", "Arriba", "Derecha" }) p.Ejecutar(c);
        Robot(p).buttonManager.aAccionesSelec[1].iCantEnergia = 5;
        p.Objetos.datosRobot.attack = 3;
        p.Ejecutar("Iniciar");
        EnCasilla(p, 1, 1, p.Objetos.robot);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    // Dos clases de material como mucho, y cuatro de cada una
    [Theory]
    [InlineData("Leña,Metal", false)]
    [InlineData("Leña,Roca", true)]
    [InlineData("Roca,Roca,Roca,Roca", false)]
    [InlineData("Roca,Roca,Roca", true)]
    public void Inventario_PisarUnMaterialRespetaLosLimites(string lleva, bool recoge)
    {
        Partida p = Nueva();
        Cargar(p, lleva);
        Correr(p, "Derecha", "Derecha");
        EnCasilla(p, recoge ? 2 : 1, 0, p.Objetos.robot);
        Assert.Equal(lleva.Split(',').Length + (recoge ? 1 : 0), Robot(p).cInventario.ObjetosContenidos.Count);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    // La losa pide dos rocas, contadas entre el robot y la mesa
    [Theory]
    [InlineData("Roca", 1, true)]
    [InlineData("", 1, false)]
    public void Receta_SeCuentaEntreRobotYMesa(string enRobot, int enMesa, bool crea)
    {
        Partida p = Nueva();
        Cargar(p, enRobot);
        if (enMesa == 1) p.Objetos.mesaCrear.GetComponent<ControladorMesas>().AgregarObjeto(Nuevo(p, "Roca"));
        Correr(p, Repetir("Arriba", 7), "Derecha", "Derecha", "Girar der", "Girar der", "Crear", "receta 3");
        Assert.Equal(crea ? "Losa" : enRobot, Inventario(p));
        Assert.Equal(crea ? 0 : enMesa, p.Objetos.mesaCrear.GetComponent<ControladorInventario>().ObjetosContenidos.Count);
        Assert.Empty(p.ExcepcionesNuevas());
    }

    [Fact]
    public void AsignarObjetoCasilla_CorreAlQueOcupaLaCasilla()
    {
        // Tala parado donde cae la leña: la leña queda ahí y el robot pasa a la casilla libre
        Partida p = Correr(Nueva(), Repetir("Arriba", 5), "Derecha", "Derecha", "Arriba", Repetir("Talar", 3));
        Assert.Equal("Leña", Casilla(p, 2, 6));
        EnCasilla(p, 3, 6, p.Objetos.robot);
        Assert.Empty(p.ExcepcionesNuevas());
    }
}
