/*
 * Loads dialogue rows from a semicolon-separated text resource into a dictionary keyed by ID and
 * looks them up by ID. Start loads the resource named "dialogos". Each row after the header gives
 * ID, character and text, then an optional special action and optional comma-separated options.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GestorDialogos : MonoBehaviour
{
    [System.Serializable]
    public class Dialogo
    {
        public string ID;
        public string Personaje;
        public string Texto;
        public AccionEspecial Accion;
        public List<string> Opciones;
    }

    public Dictionary<string, Dialogo> dialogos = new Dictionary<string, Dialogo>();
    void Start()
    {
        CargarDialogos("dialogos");
    }

    public void CargarDialogos(string nombreArchivo)
    {

   
        TextAsset archivoCSV = Resources.Load<TextAsset>(nombreArchivo);

        if (archivoCSV != null)
        {
            // Splitting on '\n' alone keeps any '\r' from Windows line ends, which the Trim below
            // removes.
            string[] lineas = archivoCSV.text.Split('\n');

            for (int i = 1; i < lineas.Length; i++) // Salteamos la primera línea (cabecera)
            {
                string linea = lineas[i].Trim();
                if (string.IsNullOrEmpty(linea)) continue;

                string[] datos = linea.Split(';');

                // Rows with fewer than three fields are skipped with a warning; a row like
                // "d1;Robot;Hola" still loads, with Accion Ninguna and no options.
                if (datos.Length < 3)
                {
                    Debug.LogWarning("Línea mal formateada (se omite): " + linea);
                    continue;
                }

                // An action name that Enum.TryParse does not match falls back to Ninguna rather
                // than stopping the load.
                Dialogo dialogo = new Dialogo
                {
                    ID = datos[0],
                    Personaje = datos[1],
                    Texto = datos[2],
                    Accion = datos.Length > 3 && System.Enum.TryParse(datos[3], out AccionEspecial accionEnum) ? accionEnum : AccionEspecial.Ninguna,
                    Opciones = datos.Length > 4 ? datos[4].Split(',').ToList() : new List<string>()
                };

                // Indexer assignment means a repeated ID replaces the earlier row instead of
                // throwing.
                dialogos[dialogo.ID] = dialogo;
            }
            Debug.Log("Diálogos cargados correctamente.");
        }
        else
        {
            Debug.LogError("No se encontró el archivo en Resources/" + nombreArchivo);
        }
    }

     public Dialogo ObtenerDialogoPorID(string id)
    {
        // A missing ID is logged as an error and yields null, so callers must check the result.
        if (dialogos.ContainsKey(id))
        {
            return dialogos[id];
        }

        Debug.LogError("El diálogo con ID " + id + " no existe.");
        return null;
    }


    public enum AccionEspecial
    {
        Ninguna,
        SacudirRobot,
        DestacarCasillas,
        SacudirMesaEntrega,
        SacudirAccionesPanelIzq,
        SacudirAccionesPanelDer,
        SacudirPalanca,
        SacudirCajaVerde,
        SacudirCajaRoja,
        SacudirMesaCrear,
        SacudirBotonObjeto,
        SacudirIF,
        SacudirConfirmar,
        SacudirCasillaEjemplo,
        SacudirValor,
        SacudirBotonNoCondicion,
        SacudirBotonIniciar,
        SeleccionarCondicion,
        DesplegarBotonAyuda,
        DesplegarNuevoRobot,
        MoverMadera,
        MostrarRecompensa,
        Terminar

    }
}
