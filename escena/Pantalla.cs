// Hace el papel del reproductor de Unity: muestra en texto lo que la pantalla del juego mostraría
// (diálogo, pista, energía, paleta, programa, paneles abiertos, tablero, robots, objetivos).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a plain-text picture of the game screen from the scene references held in ObjetosEscena.
/// Texto writes every section into one StringBuilder in a fixed order, while Resumen returns only
/// the main sections as a dictionary so a caller can compare them before and after a command.
/// Visibility is decided by activeInHierarchy, so anything under a hidden parent is left out. The
/// shared helpers (Nombre, Etiqueta, Fila, Espacio, Marcas) format names, button labels and mark
/// rows, and Partida.BotonesDe supplies the palette and program buttons.
/// </summary>
public static class Pantalla
{
    /// <summary>
    /// Board column width: a name cut to 9 characters plus one direction arrow is 10 characters,
    /// which leaves at least one space before the next column.
    /// </summary>
    private const int AnchoCelda = 11;

    /// <summary>
    /// Toda la pantalla.
    /// </summary>
    public static string Texto(ObjetosEscena e)
    {
        // Sections appear in the order of the calls below; the energy line is written
        // unconditionally between the buttons and the dialogue.
        StringBuilder sb = new StringBuilder();
        Dialogo(e, sb);
        sb.AppendLine(e.textoEnergia.text);
        Botones(e, sb);
        Paleta(e, sb);
        Programa(e, sb);
        Paneles(e, sb);
        Tablero(e, sb);
        Robots(e, sb);
        Objetivos(e, sb);
        return sb.ToString();
    }

    /// <summary>
    /// Lo principal de la pantalla en pocas líneas, para mostrar qué cambió después de un comando.
    /// </summary>
    public static Dictionary<string, string> Resumen(ObjetosEscena e)
    {
        Dictionary<string, string> r = new Dictionary<string, string>();
        // The dialogue index goes in parentheses so that moving to the next line shows a change
        // even when the text repeats.
        r["diálogo"] = e.panelDialogo.activeInHierarchy
            ? "(" + e.dialogos.indiceDialogo + ") " + e.dialogos.nombrePersonaje.text + ": " + e.dialogos.textoDialogo.text
            : "(oculto)";
        r["pista"] = e.menuInstrucciones.activeInHierarchy ? e.dialogos.textoInstruccionesSecundarias.text : "(oculta)";
        r["energía"] = e.textoEnergia.text;
        r["paleta"] = string.Join(" | ", Partida.BotonesDe(e.panelAcciones).Select(b => Etiqueta(b.gameObject)));
        // Program entries carry the same indentation as in Texto, so a move into or out of an if
        // or loop also shows as a change.
        r["programa"] = string.Join(" | ", Partida.BotonesDe(e.contenidoPrograma).Select(b => Sangria(b) + Etiqueta(b.gameObject)));
        // Holds only open panels, in PanelesDe order; it is an empty string when none are open.
        r["paneles abiertos"] = string.Join(", ", PanelesDe(e).Where(p => p.panel.activeInHierarchy).Select(p => p.titulo));
        return r;
    }

    #region PARTES

    private static void Dialogo(ObjetosEscena e, StringBuilder sb)
    {
        // The dialogue and the hint are checked separately, so both, one or neither can appear.
        if (e.panelDialogo.activeInHierarchy)
        {
            sb.AppendLine("Diálogo " + e.dialogos.indiceDialogo + " — " + e.dialogos.nombrePersonaje.text + ": " + e.dialogos.textoDialogo.text);
            if (e.botonSiguiente.activeInHierarchy) sb.AppendLine("  [Siguiente]");
        }
        if (e.menuInstrucciones.activeInHierarchy)
        {
            string pista = e.dialogos.textoInstruccionesSecundarias.text;
            // An empty or null hint is printed as a placeholder, so the line never ends in
            // nothing.
            sb.AppendLine("Pista: " + (string.IsNullOrEmpty(pista) ? "(sin texto)" : pista));
        }
    }

    private static void Botones(ObjetosEscena e, StringBuilder sb)
    {
        List<string> sueltos = new List<string>();
        if (e.botonIniciar.activeInHierarchy) sueltos.Add("[Iniciar]");
        if (e.botonAyuda.activeInHierarchy) sueltos.Add("[Ayuda]");
        // The line is omitted entirely when neither button is visible.
        if (sueltos.Count > 0) sb.AppendLine("Botones: " + string.Join(" ", sueltos));
    }

    private static void Paleta(ObjetosEscena e, StringBuilder sb)
    {
        List<Button> botones = Partida.BotonesDe(e.panelAcciones);
        sb.Append("Paleta:");
        if (botones.Count == 0) sb.Append(" (vacía)");
        for (int i = 0; i < botones.Count; i++)
        {
            // Wraps after every five buttons and indents by seven spaces, the width of "Paleta:";
            // for example, 12 buttons give rows 1–5, 6–10 and 11–12.
            if (i % 5 == 0 && i > 0) sb.AppendLine().Append("       ");
            // Numbers are 1-based, and " |" follows every button except the last.
            sb.Append(" " + (i + 1) + ":" + Etiqueta(botones[i].gameObject) + (i < botones.Count - 1 ? " |" : ""));
        }
        sb.AppendLine();
    }

    // El programa en el orden de sus hermanos; la escala dice si está dentro de un if o ciclo
    private static void Programa(ObjetosEscena e, StringBuilder sb)
    {
        List<Button> botones = Partida.BotonesDe(e.contenidoPrograma);
        // The header is always written; "(vacío)" marks an empty program.
        sb.AppendLine("Programa:" + (botones.Count == 0 ? " (vacío)" : ""));
        for (int i = 0; i < botones.Count; i++)
            sb.AppendLine("  " + Sangria(botones[i]) + (i + 1) + ". " + Etiqueta(botones[i].gameObject));
    }

    // 0.7 es un hijo de un if o ciclo; 0.8 el encabezado (if, Else, ciclo)
    private static string Sangria(Button b)
    {
        // Only the x scale is read; 0.75 falls between the child scale 0.7 and the header scale
        // 0.8. A scale of 0.7 gives four spaces, while 0.8 or 1 gives none.
        float x = b.transform.localScale.x;
        return x < 0.75f ? "    " : "";
    }

    private static List<(string titulo, GameObject panel)> PanelesDe(ObjetosEscena e)
    {
        // The order of this list sets the order of panels in both Texto and Resumen.
        return new List<(string, GameObject)>
        {
            ("Condición", e.panelCondicion),
            ("Tipo de ciclo", e.panelTipoBucle),
            ("Si / No", e.panelBotonesSiNo),
            ("Info del bloque", e.panelInfoIf),
            ("Recetas", e.panelCreacion),
            ("Mesa", e.panelInventarioMesa),
            ("Recompensas", e.panelRecompensas),
            ("If", e.panelIF),
        };
    }

    private static void Paneles(ObjetosEscena e, StringBuilder sb)
    {
        foreach (var (titulo, panel) in PanelesDe(e))
        {
            if (!panel.activeInHierarchy) continue;
            sb.AppendLine("Panel " + titulo + ":");
            List<(string texto, bool boton)> elementos = new List<(string, bool)>();
            // Flattens the panel's active descendants into (text, isButton) pairs in sibling
            // order.
            Volcar(panel.transform, elementos);
            for (int i = 0; i < elementos.Count; i++)
            {
                // Non-button entries each get their own line.
                if (!elementos[i].boton)
                {
                    sb.AppendLine("  " + elementos[i].texto);
                    continue;
                }
                StringBuilder fila = new StringBuilder("  ");
                // Consecutive buttons are packed onto one row. For example, text, [A], [B], text
                // prints as "text", "[A] [B]", "text".
                while (i < elementos.Count && elementos[i].boton)
                {
                    fila.Append(elementos[i].texto).Append(' ');
                    i++;
                }
                // Steps back one place because the for loop increments i again; without this, the
                // entry that ended the button run would be skipped.
                i--;
                sb.AppendLine(fila.ToString().TrimEnd());
            }
        }
    }

    // Recorre los hijos activos: textos, botones, desplegables, filas de objetivos y espacios
    private static void Volcar(Transform t, List<(string, bool)> elementos)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject go = t.GetChild(i).gameObject;
            // activeSelf is enough here because recursion only enters children that are active and
            // starts from a visible panel.
            if (!go.activeSelf) continue;
            // Checks run in a fixed order: dropdown, button, objective row, slot, text. The object
            // is recursed into only when none match, so the children of a matched button or text
            // are never visited.
            TMP_Dropdown dd = go.GetComponent<TMP_Dropdown>();
            if (dd != null)
            {
                // Options are listed with their 0-based indices, which matches the index that
                // dd.value reports as chosen.
                string opciones = string.Join("  ", dd.options.Select((o, k) => k + ":" + o.text));
                elementos.Add(("desplegable " + Partida.Alias(dd) + ": " + opciones + "  (elegida " + dd.value + ")", false));
            }
            else if (go.GetComponent<Button>() != null) elementos.Add(("[" + Etiqueta(go) + "]", true));
            else if (go.GetComponent<ControladorObjetivo>() != null) elementos.Add((Fila(go.GetComponent<ControladorObjetivo>()), false));
            else if (go.GetComponent<ControladorVariables>() != null) elementos.Add((Espacio(go.GetComponent<ControladorVariables>()), false));
            else if (go.GetComponent<TMP_Text>() != null)
            {
                string s = go.GetComponent<TMP_Text>().text;
                // Text objects with empty text are dropped.
                if (!string.IsNullOrEmpty(s)) elementos.Add((s, false));
            }
            else Volcar(go.transform, elementos);
        }
    }

    // El tablero visto desde arriba: Arriba suma casillas y Derecha suma líneas
    private static void Tablero(ObjetosEscena e, StringBuilder sb)
    {
        List<Linea> lineas = e.tablero.llinea;
        // Needs at least one line, since Max throws on an empty sequence; the height is the
        // longest line.
        int alto = lineas.Max(l => l.lCasillas.Count);
        sb.AppendLine("Tablero (columnas: líneas; filas: casillas; < > ^ v: hacia dónde mira el robot):");
        StringBuilder cab = new StringBuilder("      ");
        for (int l = 0; l < lineas.Count; l++) cab.Append(("L" + l).PadRight(AnchoCelda));
        sb.AppendLine(cab.ToString().TrimEnd());
        // Rows are printed from the highest square index down, so square 0 is the bottom row.
        // Lines shorter than alto get empty cells.
        for (int k = alto - 1; k >= 0; k--)
        {
            // The row label is padded to 6 characters to match the six-space prefix of the header.
            StringBuilder fila = new StringBuilder(("c" + k).PadRight(6));
            for (int l = 0; l < lineas.Count; l++)
            {
                string celda = k < lineas[l].lCasillas.Count ? Celda(lineas[l].lCasillas[k]) : "";
                fila.Append(celda.PadRight(AnchoCelda));
            }
            sb.AppendLine(fila.ToString().TrimEnd());
        }
    }

    private static string Celda(ControladorCasilla c)
    {
        GameObject g = c.gContenido;
        // An empty square is shown as ".".
        if (g == null) return ".";
        string n = Nombre(g);
        if (n.Length > 9) n = n.Substring(0, 9);
        ControladorRobots cr = g.GetComponent<ControladorRobots>();
        if (cr != null) n += Flecha(cr.direccionRotaciones);
        // Contents that are not active in the hierarchy are wrapped in parentheses.
        if (!g.activeInHierarchy) n = "(" + n + ")";
        return n;
    }

    private static string Flecha(ControladorMovimiento.DireccionMovimiento d)
    {
        switch (d)
        {
            case ControladorMovimiento.DireccionMovimiento.Izquierda: return "<";
            case ControladorMovimiento.DireccionMovimiento.Derecha: return ">";
            case ControladorMovimiento.DireccionMovimiento.Arriba: return "^";
            case ControladorMovimiento.DireccionMovimiento.Abajo: return "v";
            // Any other direction value is shown as "?".
            default: return "?";
        }
    }

    private static void Robots(ObjetosEscena e, StringBuilder sb)
    {
        // Robots are found by the "Player" tag across the whole scene rather than through e.
        // Tagged objects that lack either component are skipped.
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Player"))
        {
            ControladorRobots cr = g.GetComponent<ControladorRobots>();
            ControladorObjetos co = g.GetComponent<ControladorObjetos>();
            if (cr == null || co == null) continue;
            sb.Append(Nombre(g) + " (robot) en " + co.indiceLinea + "," + co.indiceCasilla + " mira a " + cr.direccionRotaciones
                + ", energía " + cr.iCantEnergia);
            // A robot counts as selected while its arrow object is active.
            if (cr.gFlecha != null && cr.gFlecha.activeSelf) sb.Append(", seleccionado");
            sb.AppendLine();
            ControladorInventario inv = g.GetComponent<ControladorInventario>();
            // Null entries are dropped and the rest are counted by name. For example, Madera,
            // Madera, Piedra becomes "Madera x2, Piedra x1".
            string inventario = inv == null || inv.ObjetosContenidos.Count == 0 ? "vacío"
                : string.Join(", ", inv.ObjetosContenidos.Where(o => o != null).GroupBy(o => Nombre(o)).Select(gr => gr.Key + " x" + gr.Count()));
            sb.AppendLine("  lleva: " + (cr.gContenido != null ? Nombre(cr.gContenido) : "nada")
                + "; herramienta: " + (cr.gHerramienta != null ? Nombre(cr.gHerramienta) : "ninguna")
                + "; inventario: " + inventario);
        }
        // Only the robot inventory slots that are currently visible are listed.
        List<string> espacios = e.espaciosRobot.Where(v => v != null && v.gameObject.activeInHierarchy).Select(Espacio).ToList();
        if (espacios.Count > 0) sb.AppendLine("Inventario en pantalla: " + string.Join(" | ", espacios));
    }

    private static void Objetivos(ObjetosEscena e, StringBuilder sb)
    {
        sb.AppendLine(e.textoObjetivo.text);
        // GetComponentsInChildren without includeInactive returns only active rows.
        foreach (ControladorObjetivo co in e.panelObjetivos.GetComponentsInChildren<ControladorObjetivo>())
            sb.AppendLine("  " + Fila(co));
        if (e.entrega.casaActual != null) sb.AppendLine("Casa: " + Nombre(e.entrega.casaActual));
        // Each pending reward is shown as its material name and amount, with "?" when the material
        // is missing.
        if (e.recompensa.lRecompensasPendientes.Count > 0)
            sb.AppendLine("Recompensas pendientes: " + string.Join(", ", e.recompensa.lRecompensasPendientes
                .Select(r => (r.material != null ? r.material.nombreObjeto : "?") + " x" + r.cantidadDada)));
    }

    #endregion

    #region AYUDANTES

    // Nombre del objeto sin "(Clone)"
    public static string Nombre(GameObject g) => g == null ? "" : g.name.Replace("(Clone)", "");

    // Lo que se lee en un botón: su texto, o la receta de una opción de receta
    public static string Etiqueta(GameObject go)
    {
        // A recipe option takes priority over any text it shows.
        ControladorOpcionCreacion oc = go.GetComponent<ControladorOpcionCreacion>();
        if (oc != null && oc.recetaObjeto != null)
            return "Receta " + oc.recetaObjeto.nombreReceta + " (" + string.Join(" + ", oc.recetaObjeto.lObjetos) + ")";
        // GetComponentInChildren also checks the object itself; when there is no text, the
        // object's name is used.
        TMP_Text t = go.GetComponentInChildren<TMP_Text>();
        return t != null ? t.text : Nombre(go);
    }

    // Material y marcas de una fila de objetivo o recompensa: ■ verde, □ blanca
    private static string Fila(ControladorObjetivo co)
    {
        // A missing material is shown as "?".
        string material = co.materialesObjetos != null ? co.materialesObjetos.nombreObjeto : "?";
        return material + " " + Marcas(co.gCantidades);
    }

    private static string Espacio(ControladorVariables v)
    {
        string material = v.materialObjeto != null ? v.materialObjeto.nombreObjeto : "?";
        return material + " " + Marcas(v.gCantidades);
    }

    private static string Marcas(GameObject contenedor)
    {
        if (contenedor == null) return "";
        // Uses exact equality with Color.green, so any other tint counts as blank. Any Image on
        // the container itself is included as a mark.
        return string.Concat(contenedor.GetComponentsInChildren<Image>().Where(i => i != null)
            .Select(i => i.color == Color.green ? "■" : "□"));
    }

    #endregion
}
