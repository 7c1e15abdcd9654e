// Hace el papel del editor y del reproductor de Unity: arma la escena, pone en el inspector el
// diálogo con el que empieza (ControladorDialogos.indiceDialogo) y juega los comandos que llegan
// por la entrada estándar, uno por línea, hasta que se termina.
using System;
using System.Text;

public static class Programa
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        int indiceDialogo = 1;
        if (args.Length > 0 && !int.TryParse(args[0], out indiceDialogo))
        {
            Console.Error.WriteLine("Uso: dotnet run --project escena -- [número del diálogo inicial, 1 si falta]");
            return 2;
        }
        Partida partida = Escena.Construir(indiceDialogo);
        Console.WriteLine("Escena lista, empieza en el diálogo " + indiceDialogo + ". Escribe 'ayuda' para ver los comandos.");
        foreach (Exception ex in partida.ExcepcionesNuevas())
            Console.WriteLine("! excepción en un script: " + Partida.Describir(ex));
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            if (linea.Trim().Length == 0) continue;
            Console.Write(partida.Ejecutar(linea));
        }
        return 0;
    }
}
