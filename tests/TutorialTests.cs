using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    // Guion del tutorial: comandos separados por ';', "comando*N" lo repite N veces
    public const string HastaIniciar1 = "Siguiente;clic Robot;Siguiente*9;paleta 1;Siguiente*6";
    // Carrera 1: Arriba x3 (toma la leña), Derecha x3, Abajo x2, Girar izq, Dejar en la entrega
    public const string Programa1 = "paleta 1*2;paleta 4*3;paleta 2*2;paleta 5;paleta 8";
    public const string HastaIniciar2 = HastaIniciar1 + ";" + Programa1 + ";Iniciar;Siguiente*7";
    // Carrera 2: palanca x2, toma de los dos cofres, entrega una leña
    public const string Programa2 = "paleta 1;paleta 4*2;paleta 5*2;paleta 9*2;paleta 2;paleta 6;paleta 7*2;paleta 5*2;paleta 7*2;paleta 2;paleta 3;paleta 8";
    // Carrera 3: crea un tablón en la mesa y lo entrega
    public const string Programa3 = "paleta 4;paleta 1*2;paleta 3*2;paleta 1*4;paleta 6;paleta 10;receta 1;paleta 2*5;paleta 5*2;paleta 8";
    // Si sobre la casilla de ejemplo, eligiendo mal primero el objeto, la condición y el valor
    public const string HastaTerminar = Programa2 + ";Iniciar;Siguiente*2;" + Programa3 + ";Iniciar;Siguiente*2;Cerrar;Siguiente*2;" +
        "clic Robot;Siguiente;paleta 11;Siguiente;clic Objeto;clic Robot;casilla 1 1;elegir condicion 2;elegir condicion 1;" +
        "elegir valor False;elegir valor True;Confirmar;Siguiente;esperar 2;clic RobotRojo;Siguiente*2";

    internal static void Jugar(Partida p, string guion)
    {
        foreach (string paso in guion.Split(';'))
        {
            string[] partes = paso.Split('*');
            int veces = partes.Length > 1 ? int.Parse(partes[1]) : 1;
            for (int i = 0; i < veces; i++) p.Ejecutar(partes[0]);
        }
    }

    [Fact]
    public void ElTutorialLlegaATerminarConLosBotonesEncendidos()
    {
        Partida p = Escena.Construir(1);
        ObjetosEscena o = p.Objetos;

        Jugar(p, HastaIniciar2);
        Assert.Equal(29, o.dialogos.indiceDialogo);
        Assert.Equal("Pulsa Iniciar.", o.dialogos.textoInstruccionesSecundarias.text);

        Jugar(p, HastaTerminar);
        Assert.Empty(p.ExcepcionesNuevas());
        p.Ejecutar("Siguiente"); // el último diálogo se cierra con Siguiente
        Assert.Equal("Fin del tutorial.", o.dialogos.textoDialogo.text);
        Assert.False(o.panelDialogo.activeSelf);
        Assert.True(o.botonIniciar.activeSelf);
        Assert.True(o.movimiento.bPulsarBoton);
        Assert.False(o.movimiento.bPulsarRobot);
        Assert.Equal(3, o.entrega.iObjetivo);
        Assert.Equal(2, o.turnos.objsMover.Count);
    }

    [Fact]
    public void GestorDialogosLeeElArchivo()
    {
        Host.Reset();
        Host.Quiet = true;
        Host.RegisterAsset("prueba", new TextAsset(
            "ID;Personaje;Texto;Accion;Opciones\n1;Guía;Hola;SacudirRobot\n2;Guía\n\n3;Guía;Elige;Bailar;Si,No\n4;Guía;Nada más\n"));
        GestorDialogos g = new GameObject("Gestor").AddComponent<GestorDialogos>();

        g.CargarDialogos("prueba");

        Assert.Equal(new[] { "1", "3", "4" }, g.dialogos.Keys.OrderBy(k => k));
        Assert.Equal(GestorDialogos.AccionEspecial.SacudirRobot, g.dialogos["1"].Accion);
        Assert.Equal(GestorDialogos.AccionEspecial.Ninguna, g.dialogos["3"].Accion);
        Assert.Equal(new[] { "Si", "No" }, g.dialogos["3"].Opciones);
        Assert.Equal(GestorDialogos.AccionEspecial.Ninguna, g.dialogos["4"].Accion);
        Assert.Empty(g.dialogos["4"].Opciones);
    }

    [Fact]
    public void MostrarDialogoPasadoElUltimoNoCambiaNada()
    {
        Partida p = Escena.Construir(51);
        ControladorDialogos d = p.Objetos.dialogos;
        Assert.Equal(52, d.indiceDialogo);

        d.SiguienteDialogo();
        p.Jugar(5);

        Assert.Equal(53, d.indiceDialogo);
        Assert.Equal("Fin del tutorial.", d.textoDialogo.text);
        Assert.Empty(p.ExcepcionesNuevas());
    }
}
