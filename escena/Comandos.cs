// Hace el papel del reproductor de Unity: juega los cuadros y hace lo que hace el jugador (clics
// en objetos y botones, elegir en desplegables, esperar), leyendo un comando por línea.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Una partida sobre la escena armada: corre comandos y devuelve lo que muestran.
/// </summary>
public class Partida
{
    // Cuadros que se juegan después de cada comando (2 s), para que terminen sus animaciones
    public const int CuadrosAsentar = 40;
    // Tope de cuadros esperando que termine una ejecución de los programas (200 s)
    public const int TopeEjecucion = 4000;

    public ObjetosEscena Objetos { get; }

    /// <summary>
    /// Index into Host.Exceptions up to which exceptions have already been reported. It starts at
    /// 0, so the first report includes every exception already in the list.
    /// </summary>
    private int iExcepcionesVistas;

    /// <summary>
    /// Returned as-is by the ayuda command. The dropdown names it lists are the ones Alias derives
    /// from the scene's dropdown object names.
    /// </summary>
    public const string Ayuda =
        "Comandos (uno por línea):\n" +
        "  ver                      muestra la pantalla\n" +
        "  clic <nombre>            clic en un objeto del tablero o un botón, por nombre o etiqueta\n" +
        "  <nombre>                 lo mismo que clic <nombre>\n" +
        "  paleta N                 clic en el botón N de la paleta (panel izquierdo)\n" +
        "  programa N               clic en el botón N del programa (panel derecho)\n" +
        "  receta N                 clic en la receta N del panel de recetas abierto\n" +
        "  casilla L C              clic en la casilla C de la línea L\n" +
        "  tablero L C              clic en lo que hay en la casilla (o en la casilla si está vacía)\n" +
        "  elegir [desplegable] N   elige la opción N (o por su texto) de un desplegable\n" +
        "                           (desplegables: condicion, valor, materiales, enteros, booleano)\n" +
        "  esperar S                juega S segundos (cuadros de 0.05 s)\n" +
        "  ayuda                    esta lista\n" +
        "Después de cada comando se juegan 2 s (y, si los robots están ejecutando, hasta que terminen).\n";

    public Partida(ObjetosEscena objetos)
    {
        Objetos = objetos;
    }

    /// <summary>
    /// Plays exactly this many frames with no checks; zero or a negative count plays none.
    /// </summary>
    public void Jugar(int cuadros)
    {
        for (int i = 0; i < cuadros; i++) Host.PlayFrame();
    }

    /// <summary>
    /// Juega CuadrosAsentar cuadros; si los programas se están ejecutando, sigue hasta que terminen
    /// (o hasta una excepción o el tope) y juega otros CuadrosAsentar.
    /// </summary>
    public void Asentar()
    {
        // The first fixed batch lets animations, and anything the last action started, run before
        // checking whether a program execution is under way.
        Jugar(CuadrosAsentar);
        // Baseline exception count. The wait loop stops as soon as a script throws, instead of
        // running to the cap on an execution that will not finish.
        int excepciones = Host.Exceptions.Count;
        int cuadros = 0;
        // Plays frame by frame while the turn controller holds a coroutine reference, for at most
        // TopeEjecucion frames (4000, which is 200 s at 0.05 s a frame).
        while (Objetos.turnos.iniciarCoroutine != null && cuadros < TopeEjecucion && Host.Exceptions.Count == excepciones)
        {
            Host.PlayFrame();
            cuadros++;
        }
        // The second batch is played only when the wait loop ran at least one frame. An action
        // that started no execution costs 40 frames; one that did costs 80 plus the frames of its
        // run.
        if (cuadros > 0) Jugar(CuadrosAsentar);
    }

    public string Pantalla() => global::Pantalla.Texto(Objetos);

    // Las excepciones que tiraron los scripts desde la última vez que se preguntó
    public List<Exception> ExcepcionesNuevas()
    {
        // Skip assumes Host.Exceptions only grows. With 3 already seen and 5 recorded, it returns
        // entries 4 and 5 and moves the mark to 5.
        List<Exception> nuevas = Host.Exceptions.Skip(iExcepcionesVistas).ToList();
        iExcepcionesVistas = Host.Exceptions.Count;
        return nuevas;
    }

    /// <summary>
    /// Corre un comando y devuelve su eco, su resultado y lo que cambió en la pantalla.
    /// </summary>
    public string Ejecutar(string linea)
    {
        // Null becomes empty, and trimming lets "  ver  " match the same as "ver".
        linea = (linea ?? "").Trim();
        StringBuilder sb = new StringBuilder();
        sb.Append("> ").AppendLine(linea);
        // An empty line is only echoed: no snapshot is taken and no frames are played.
        if (linea.Length == 0) return sb.ToString();
        // Snapshot of the screen summary before the command. It is compared with the one taken
        // afterwards so that only entries that are new or whose text changed are printed; entries
        // that disappear are not reported.
        Dictionary<string, string> antes = global::Pantalla.Resumen(Objetos);
        try
        {
            // Exceptions thrown by the command itself are caught and reported, so the diff and the
            // script exceptions below are still produced.
            sb.Append(Correr(linea));
        }
        catch (Exception ex)
        {
            sb.AppendLine("! excepción: " + Describir(ex));
        }
        Dictionary<string, string> despues = global::Pantalla.Resumen(Objetos);
        foreach (var par in despues)
        {
            if (!antes.TryGetValue(par.Key, out string previo) || previo != par.Value)
                sb.AppendLine("  " + par.Key + ": " + par.Value);
        }
        // Exceptions that scripts threw while the command played frames are listed after the diff.
        // ExcepcionesNuevas advances its mark, so they are not repeated on the next command.
        foreach (Exception ex in ExcepcionesNuevas())
            sb.AppendLine("! excepción en un script: " + Describir(ex));
        return sb.ToString();
    }

    public static string Describir(Exception ex)
    {
        // Takes the first non-blank line of the stack trace as the location. A null or blank trace
        // leaves only the type and the message.
        string donde = (ex.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
        return ex.GetType().Name + ": " + ex.Message + (donde.Length > 0 ? " (" + donde + ")" : "");
    }

    private string Correr(string linea)
    {
        // linea is already trimmed and non-empty here, so partes has at least one element. The
        // command word is normalized, so "Ver" or "AYUDA" match too.
        string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string comando = Normalizar(partes[0]);
        // resto is the text after the first word; for "elegir valor 2" it is "valor 2".
        string resto = linea.Substring(partes[0].Length).Trim();
        switch (comando)
        {
            case "ver":
                return Pantalla();
            case "ayuda":
                return Ayuda;
            case "esperar":
                return Esperar(resto);
            case "paleta":
                return BotonEn(Objetos.panelAcciones, "paleta", resto);
            case "programa":
                return BotonEn(Objetos.contenidoPrograma, "programa", resto);
            case "receta":
                return Receta(resto);
            case "elegir":
            case "opcion":
                return Elegir(resto);
            case "casilla":
                return ClicCasilla(resto, false);
            case "tablero":
                return ClicCasilla(resto, true);
            case "clic":
                return PorNombre(resto);
            default:
                // Any unknown first word falls back to a name search on the whole line, so a line
                // such as "Girar izq" clicks the button with that label.
                return PorNombre(linea);
        }
    }

    #region COMANDOS

    private string Esperar(string resto)
    {
        // Commas become dots, so "1,5" parses as 1.5. Negative or unparsable input returns the
        // usage text without playing any frames.
        if (!float.TryParse(resto.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out float s) || s < 0)
            return "Uso: esperar S (segundos).\n";
        // Rounds to the nearest whole frame count; with a FrameStep of 0.05, "esperar 1.5" plays
        // 30 frames. No settle pass follows this command.
        int cuadros = (int)Math.Round(s / Host.FrameStep);
        Jugar(cuadros);
        return "Pasaron " + s.ToString(CultureInfo.InvariantCulture) + " s (" + cuadros + " cuadros).\n";
    }

    // El botón N (desde 1) entre los hijos activos de un panel, en su orden
    private string BotonEn(Transform panel, string nombrePanel, string resto)
    {
        // N is one-based and counts only the active children that carry a Button, so hidden
        // buttons shift the numbering.
        if (!int.TryParse(resto, out int n)) return "Uso: " + nombrePanel + " N.\n";
        List<Button> botones = BotonesDe(panel);
        if (n < 1 || n > botones.Count)
            return "No hay botón " + n + " en " + nombrePanel + " (tiene " + botones.Count + ").\n";
        return ClicBoton(botones[n - 1], nombrePanel + " " + n);
    }

    public static List<Button> BotonesDe(Transform panel)
    {
        List<Button> botones = new List<Button>();
        // A missing panel yields an empty list, so callers report that the panel has 0 buttons
        // instead of failing.
        if (panel == null) return botones;
        for (int i = 0; i < panel.childCount; i++)
        {
            GameObject go = panel.GetChild(i).gameObject;
            // Only direct children are scanned, in sibling order; buttons nested deeper are not
            // counted.
            if (go.activeInHierarchy && go.GetComponent<Button>() != null) botones.Add(go.GetComponent<Button>());
        }
        return botones;
    }

    private string Receta(string resto)
    {
        if (!int.TryParse(resto, out int n)) return "Uso: receta N.\n";
        List<Button> opciones = new List<Button>();
        // The Crear menu is checked before the table panel, so when both are active the menu's
        // options are the ones numbered.
        if (Objetos.panelCreacion.activeInHierarchy) opciones.AddRange(BotonesDe(Objetos.menuCreacion.contentOpciones.transform));
        else if (Objetos.panelInventarioMesa.activeInHierarchy) opciones.AddRange(BotonesDe(Objetos.crearOpcionesRecetas.contentOpciones.transform));
        else return "No hay ningún panel de recetas abierto.\n";
        // Recipes are numbered from 1 among the active option buttons of whichever panel was
        // chosen.
        if (n < 1 || n > opciones.Count) return "No hay receta " + n + " (hay " + opciones.Count + ").\n";
        return ClicBoton(opciones[n - 1], "receta " + n);
    }

    private string ClicBoton(Button b, string donde)
    {
        string etiqueta = global::Pantalla.Etiqueta(b.gameObject);
        // A button that is not interactable is reported and not invoked, and no frames are played.
        if (!b.interactable) return "El botón '" + etiqueta + "' (" + donde + ") no responde.\n";
        // Invokes the button's listeners directly, then lets the scene settle before the report is
        // returned.
        b.onClick.Invoke();
        Asentar();
        return "Clic en el botón '" + etiqueta + "' (" + donde + ").\n";
    }

    private string ClicObjeto(GameObject go)
    {
        // Board objects are clicked through Host.Click and then settled, in the same way buttons
        // are.
        Host.Click(go);
        Asentar();
        return "Clic en el objeto '" + global::Pantalla.Nombre(go) + "'.\n";
    }

    private string ClicCasilla(string resto, bool contenido)
    {
        // Accepts both "3 0" and "3,0"; exactly two integers are required.
        string[] p = resto.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length != 2 || !int.TryParse(p[0], out int l) || !int.TryParse(p[1], out int k))
            return "Uso: " + (contenido ? "tablero" : "casilla") + " L C (línea y casilla).\n";
        // Line and cell are zero-based and are checked against the real board lists before
        // Objetos.Casilla indexes them.
        if (l < 0 || l >= Objetos.tablero.llinea.Count || k < 0 || k >= Objetos.tablero.llinea[l].lCasillas.Count)
            return "No hay casilla " + l + "," + k + " en el tablero.\n";
        ControladorCasilla c = Objetos.Casilla(l, k);
        GameObject go = c.gameObject;
        // With tablero, the content is clicked only if it exists and is active; otherwise the cell
        // itself is clicked, exactly as with casilla.
        if (contenido && c.gContenido != null && c.gContenido.activeInHierarchy) go = c.gContenido;
        return ClicObjeto(go);
    }

    // Busca primero un objeto del tablero (con collider), después un botón, por nombre o etiqueta
    private string PorNombre(string nombre)
    {
        string buscado = Normalizar(nombre);
        if (buscado.Length == 0) return "Falta el nombre. " + "Escribe 'ayuda'.\n";
        // Only active objects take part, so buttons of hidden panels and inactive board objects
        // cannot be clicked by name.
        List<GameObject> activos = Host.Objects.Where(g => g.activeInHierarchy).ToList();

        // Board objects match on their normalized GameObject name only and must carry a Collider.
        // The first match in Host.Objects wins over any button with the same name.
        GameObject objeto = activos.FirstOrDefault(g => g.GetComponent<Collider>() != null && Normalizar(g.name) == buscado);
        if (objeto != null) return ClicObjeto(objeto);

        // Buttons match on either their visible label or their object name, both normalized.
        List<Button> botones = activos.Select(g => g.GetComponent<Button>()).Where(b => b != null)
            .Where(b => Normalizar(global::Pantalla.Etiqueta(b.gameObject)) == buscado || Normalizar(b.gameObject.name) == buscado)
            .ToList();
        // Primero los botones sueltos y de los paneles, después la paleta, al final el programa
        Button elegido = botones.FirstOrDefault(b => !EnPanel(b, Objetos.panelAcciones) && !EnPanel(b, Objetos.contenidoPrograma))
            ?? botones.FirstOrDefault(b => EnPanel(b, Objetos.panelAcciones))
            ?? botones.FirstOrDefault();
        if (elegido != null)
        {
            // The report names the button by its palette or program position when it sits directly
            // in one of those panels, and by its object name otherwise.
            string donde = EnPanel(elegido, Objetos.panelAcciones) ? "paleta " + Posicion(elegido, Objetos.panelAcciones)
                : EnPanel(elegido, Objetos.contenidoPrograma) ? "programa " + Posicion(elegido, Objetos.contenidoPrograma)
                : elegido.gameObject.name;
            return ClicBoton(elegido, donde);
        }
        return "No hay nada llamado '" + nombre + "' que se pueda cliquear (escribe 'ayuda' o 'ver').\n";
    }

    /// <summary>
    /// Only the direct parent counts, matching how BotonesDe numbers buttons.
    /// </summary>
    private static bool EnPanel(Button b, Transform panel) => b.transform.parent == panel;

    /// <summary>
    /// Rebuilds the panel's button list to find the one-based position of the chosen button.
    /// </summary>
    private static int Posicion(Button b, Transform panel) => BotonesDe(panel).IndexOf(b) + 1;

    private string Elegir(string resto)
    {
        // A single word picks an option of the only visible dropdown. With more words, the first
        // names the dropdown and the rest name the option.
        string[] p = resto.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return "Uso: elegir [desplegable] N.\n";
        List<TMP_Dropdown> activos = Host.Objects.Where(g => g.activeInHierarchy)
            .Select(g => g.GetComponent<TMP_Dropdown>()).Where(d => d != null).ToList();
        if (activos.Count == 0) return "No hay ningún desplegable a la vista.\n";

        TMP_Dropdown dd;
        string opcion;
        if (p.Length == 1)
        {
            // When several dropdowns are visible the dropdown name is required, and the reply
            // lists their aliases.
            if (activos.Count > 1)
                return "Hay varios desplegables (" + string.Join(", ", activos.Select(d => Alias(d))) + "): elegir <desplegable> N.\n";
            dd = activos[0];
            opcion = p[0];
        }
        else
        {
            string nombre = Normalizar(p[0]);
            // Matches either the exact alias or a substring of the normalized object name, so
            // "mat" finds DesplegableMateriales.
            dd = activos.FirstOrDefault(d => Alias(d) == nombre || Normalizar(d.gameObject.name).Contains(nombre));
            // "valor" is the alias of no dropdown, so it falls back to the first visible dropdown
            // that is not the condition one.
            if (dd == null && nombre == "valor")
                dd = activos.FirstOrDefault(d => d.gameObject.name != "DesplegableCondicion");
            if (dd == null) return "No hay un desplegable '" + p[0] + "' a la vista.\n";
            // Option text may contain spaces, so the remaining words are joined back together.
            opcion = string.Join(" ", p.Skip(1));
        }

        // A number is tried as an index first, so an option whose text is a number can only be
        // chosen by its position.
        if (!int.TryParse(opcion, out int n))
        {
            // Otherwise option texts are compared normalized, so "Leña" and "lena" select the same
            // option.
            n = dd.options.FindIndex(o => Normalizar(o.text) == Normalizar(opcion));
            if (n < 0) return "El desplegable " + Alias(dd) + " no tiene la opción '" + opcion + "'.\n";
        }
        // Also catches negative or too-large numeric input; valid indices run from 0 to
        // options.Count - 1.
        if (n < 0 || n >= dd.options.Count)
            return "El desplegable " + Alias(dd) + " no tiene la opción " + n + " (tiene 0 a " + (dd.options.Count - 1) + ").\n";
        // Choosing the option that is already selected only reports it and plays no frames.
        if (dd.value == n)
            return "En " + Alias(dd) + " ya estaba elegida la opción " + n + " '" + dd.options[n].text + "'.\n";
        // Assigns the index through the value property, then settles so that any reaction to the
        // change gets to run.
        dd.value = n;
        Asentar();
        return "En " + Alias(dd) + " se eligió la opción " + n + " '" + dd.options[n].text + "'.\n";
    }

    // Nombre corto del desplegable: condicion, materiales, enteros o booleano
    public static string Alias(TMP_Dropdown dd)
    {
        // "DesplegableMateriales" becomes "materiales". A name without that prefix is returned
        // whole, normalized.
        string n = Normalizar(dd.gameObject.name);
        return n.StartsWith("desplegable") ? n.Substring("desplegable".Length) : n;
    }

    #endregion

    // Minúsculas, sin tildes ni "(Clone)", para comparar nombres
    public static string Normalizar(string s)
    {
        // Null becomes empty, so comparisons against it never throw.
        if (s == null) return "";
        // Removing "(Clone)" lets instantiated copies match their prefab's name; lowercasing is
        // culture-invariant.
        s = s.Replace("(Clone)", "").Trim().ToLowerInvariant();
        StringBuilder sb = new StringBuilder();
        // Decomposes accented letters and drops the combining marks, so "Condición" becomes
        // "condicion" and "ñ" becomes "n".
        foreach (char ch in s.Normalize(NormalizationForm.FormD))
            if (CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark) sb.Append(ch);
        // Recomposes whatever remains, so the characters that were kept return to their composed
        // form.
        return sb.ToString().Normalize(NormalizationForm.FormC);
    }
}
