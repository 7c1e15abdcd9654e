/*
 * Shows one input dropdown (booleans, integers 0 to 4, or materials) chosen by the kind of
 * condition passed to ConfigurarCondicion, and writes the player's pick into
 * controladorCondicional. Start registers, for each condition class, a function that wraps the
 * setup in an Action, and ConfigurarCondicion finds that function by the condition's runtime type
 * and runs it at once. Each Mostrar method hides every input, rebuilds the options with a
 * placeholder at index 0, and attaches a single handler. Each handler treats index 0 as "nothing
 * chosen" by clearing seleccionandoValor, and otherwise shifts the index down by one. Start must
 * have run before any condition is configured, because it fills both the registry and the material
 * list.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Button = UnityEngine.UI.Button;

public class CondicionConfigurador : MonoBehaviour
{
    public TMP_Dropdown dropdownMateriales;
    public TMP_Dropdown dropdownEnteros;
    public TMP_Dropdown dropdownBoolean; // Dropdown para seleccionar booleanos
    public Button botonSeleccionarObjeto;
    /// <summary>
    /// Filled in Start from the Resources folder "Materiales". Its order is the order of the
    /// material options, so option index minus one indexes straight into this array.
    /// </summary>
    public Materiales[] materialesDisponibles;
    public Materiales materialSeleccionado;
    /// <summary>
    /// Zero-based position in materialesDisponibles of the last chosen material, e.g. option 1
    /// gives 0.
    /// </summary>
    public int iIndiceMaterial;
    public ControladorCondicional controladorCondicional;

    /// <summary>
    /// Keyed by exact runtime type, so a subclass of a registered condition type finds no entry.
    /// Dictionary.Add throws on a duplicate key, so registering the same type twice fails.
    /// </summary>
    public Dictionary<Type, Func<CondicionBase, Action>> configuradores = new Dictionary<Type, Func<CondicionBase, Action>>();

    /// <summary>
    /// Every Mostrar method and ConfigurarCondicion call this first, so no more than one dropdown
    /// is visible at a time.
    /// </summary>
    public void DesactivarTodosLosInputs()
    {
        dropdownMateriales.gameObject.SetActive(false);
        dropdownEnteros.gameObject.SetActive(false);
        dropdownBoolean.gameObject.SetActive(false);
    }
    private void Start()
    {
        // Registrar configuradores en el diccionario
        configuradores.Add(typeof(CondicionRecolectables), ConfigurarCondicionRecolectables);
        // Each value is a method group converted to Func<CondicionBase, Action>; the method
        // returns a closure over the condition rather than acting immediately.
        configuradores.Add(typeof(CondicionRobot), ConfigurarCondicionRobot);
        configuradores.Add(typeof(CondicionCasilla), ConfigurarCondicionCasilla);
        configuradores.Add(typeof(CondicionMesas), ConfigurarCondicionMesas);

        // Cargar materiales disponibles
        materialesDisponibles = Resources.LoadAll<Materiales>("Materiales");
    }

    private void MostrarDropdownBoolean()
    {
        DesactivarTodosLosInputs();
        // Options end up as placeholder, "True", "False" at indices 0, 1 and 2, which
        // OnBooleanSeleccionado relies on.
        dropdownBoolean.gameObject.SetActive(true);

        // Limpiar listeners anteriores y opciones antiguas
        dropdownBoolean.ClearOptions();
        dropdownBoolean.onValueChanged.RemoveAllListeners();

        // Configurar opciones de booleanos
        List<string> opciones = new List<string> { "True", "False" };
        opciones.Insert(0, "Selecciona un bool...");
        dropdownBoolean.AddOptions(opciones);
        // The value is reset before the handler is attached, so this reset cannot fire
        // OnBooleanSeleccionado or the previous handler removed above.
        dropdownBoolean.value = 0; // Seleccionar placeholder por defecto
        print("DROPDIWNOnBooleanSeleccionado");
        // Añadir listener para manejar cambios
        dropdownBoolean.onValueChanged.AddListener(OnBooleanSeleccionado);
    }

    private void OnBooleanSeleccionado(int index)
    {
        print("En OnBooleanSeleccionado");
        // The placeholder only marks the selection as pending and leaves bEvaluar as it was.
        if (index == 0)
        {
            controladorCondicional.seleccionandoValor = false;
            return;
        }
        if (index == 1)
        {
            controladorCondicional.bEvaluar = true;
        }
        else if (index == 2)
        {
            controladorCondicional.bEvaluar= false;
        }
        // Nulls any material left from an earlier pick, so only the boolean stands as the chosen
        // value.
        controladorCondicional.materialEvaluar = null; // El valor es el booleano, no el material de un if anterior
        controladorCondicional.seleccionandoValor = true;
        // Indicar al controlador que ya tiene el valor
        controladorCondicional.coroutineSeleccionValor = null;
    }

    private void MostrarDropdownEnteros()
    {
        DesactivarTodosLosInputs();
        dropdownEnteros.gameObject.SetActive(true);

        // Limpiar listeners anteriores y opciones antiguas
        dropdownEnteros.ClearOptions();
        dropdownEnteros.onValueChanged.RemoveAllListeners();

        // Configurar opciones de enteros
        List<string> opciones = new List<string>();
        // Produces "0" to "4". After the placeholder is inserted, option k stands for value k-1,
        // so the highest threshold offered is 4.
        for (int i = 0; i < 5; i++) // Opciones del 0 al 4
        {
            opciones.Add(i.ToString());
        }
        opciones.Insert(0, "Selecciona un valor..."); // Añadir placeholder como primera opción
        dropdownEnteros.AddOptions(opciones);
        dropdownEnteros.value = 0; // Asegurarse de que el placeholder esté seleccionado por defecto

        // Añadir listener para manejar cambios
        dropdownEnteros.onValueChanged.AddListener(OnEnteroSeleccionado);
    }
    private void OnEnteroSeleccionado(int index)
    {
        if (index == 0) // Si es el placeholder
        {
            controladorCondicional.seleccionandoValor = false;
            return; // No hacer nada
        }
        // Example: option 3 is the text "2", so iEvaluar becomes 2.
        controladorCondicional.iEvaluar = index - 1; // Ajustar índice para valores reales
        controladorCondicional.seleccionandoValor = true;
        // Notificar al controlador que ya tiene un valor seleccionado

    }

    private void MostrarDropdownMateriales()
    {
        DesactivarTodosLosInputs();
        dropdownMateriales.gameObject.SetActive(true);

        // Limpiar listeners anteriores y opciones antiguas
        dropdownMateriales.ClearOptions();
        dropdownMateriales.onValueChanged.RemoveAllListeners();

        // Cargar materiales disponibles
        List<string> opciones = new List<string>();
        // Dropdown text comes from each material's nombreObjeto, in array order;
        // materialesDisponibles must already be loaded by Start.
        foreach (var material in materialesDisponibles)
        {
            opciones.Add(material.nombreObjeto);
        }
        opciones.Insert(0, "Selecciona un material...");
        dropdownMateriales.AddOptions(opciones);
        dropdownMateriales.value = 0; // Seleccionar placeholder por defecto
        dropdownMateriales.onValueChanged.AddListener(OnMaterialSeleccionado);

    }

    private void OnMaterialSeleccionado(int index)
    {
        if (index == 0) // Si es el placeholder
        {
            controladorCondicional.seleccionandoValor = false;
            return;
        }

        // Undo the placeholder offset: option 1 selects materialesDisponibles[0].
        iIndiceMaterial = index - 1;
        controladorCondicional.materialEvaluar = materialesDisponibles[iIndiceMaterial];

        // Activar el botón solo si se ha seleccionado un material
        controladorCondicional.seleccionandoValor = true;

        Debug.Log($"Material seleccionado: {controladorCondicional.materialEvaluar.nombreObjeto}");
    }

    // Método principal para configurar una condición
    public void ConfigurarCondicion(CondicionBase condicion)
    {
        // Hides everything before dispatch, so a condition type or enum value without a matching
        // case leaves no input showing.
        DesactivarTodosLosInputs();
        
        // Ramificar al configurador correcto según el tipo
        if (configuradores.ContainsKey(condicion.GetType()))
        {
            // The first Invoke builds the Action bound to this condicion and the second runs it. A
            // null condicion throws at GetType before any lookup.
            configuradores[condicion.GetType()].Invoke(condicion).Invoke();
            print("Si habia configuracion");
        }
        else
        {
            Debug.LogError("No hay configurador para este tipo de condición.");
        }
    }

    // Configurador específico para condiciones de recolectables
    private Action ConfigurarCondicionRecolectables(CondicionBase condicion)
    {
        // EstadoActual asks for a boolean, the three Vida cases ask for an integer threshold, and
        // any other enum value returns without showing an input.
        return () =>
        {
            var tipoCondicion = ((CondicionRecolectables)condicion).tipoCondicion;

            switch (tipoCondicion)
            {
                case CondicionRecolectables.TipoCondicion.EstadoActual:
                    MostrarDropdownBoolean(); // Mostrar dropdown de booleanos
                    break;
                default:
                    // Casos que requieren dropdown de enteros
                    switch (tipoCondicion)
                    {
                        case CondicionRecolectables.TipoCondicion.VidaMenorQue:
                        case CondicionRecolectables.TipoCondicion.VidaMayorQue:
                        case CondicionRecolectables.TipoCondicion.VidaIgualQue:
                            MostrarDropdownEnteros();
                            break;
                        default:
                            return;
                    }
                    break;
            }
        };
    }

    /// <summary>
    /// The cast assumes the registry paired this method with CondicionRobot. EnergiaSuficiente
    /// takes an integer, TieneMaterial a material and InventarioLleno a boolean; values outside the
    /// switch show nothing.
    /// </summary>
    private Action ConfigurarCondicionRobot(CondicionBase condicion)
    {
        return () =>
        {
            switch (((CondicionRobot)condicion).tipoCondicion)
            {
                case CondicionRobot.TipoCondicion.EnergiaSuficiente:
                    MostrarDropdownEnteros();
                    break;
                case CondicionRobot.TipoCondicion.TieneMaterial:
                    MostrarDropdownMateriales();
                    break;
                case CondicionRobot.TipoCondicion.InventarioLleno:
                    MostrarDropdownBoolean();
                    break;
            }
        };
    }

    private Action ConfigurarCondicionCasilla(CondicionBase condicion)
    {
        return () =>
        {
            // CasillaLibre takes a boolean (free or occupied) and ContieneObjeto a material. Any
            // other value only logs a warning, leaving the inputs hidden.
            switch (((CondicionCasilla)condicion).tipoCondicion)
            {
                case CondicionCasilla.TipoCondicion.CasillaLibre:
                    Debug.Log("En la casilla libre");
                    MostrarDropdownBoolean(); // Dropdown booleano
                    break;
                case CondicionCasilla.TipoCondicion.ContieneObjeto:
                    MostrarDropdownMateriales(); // Dropdown de materiales
                    break;
                default:
                    Debug.LogWarning("Tipo de condición de casilla no configurado.");
                    break;
            }
        };
    }

    private Action ConfigurarCondicionMesas(CondicionBase condicion)
    {
        return () =>
        {
            DesactivarTodosLosInputs();

            // Igual, Diferente and ContieneMaterial all take a material; Vacía and Llena take a
            // boolean. Unknown values log an error and show no input.
            switch (((CondicionMesas)condicion).tipoCondicion)
            {
                case CondicionMesas.TipoCondicion.Igual:
                case CondicionMesas.TipoCondicion.Diferente:
                    MostrarDropdownMateriales(); // Material a comparar
                    break;
                case CondicionMesas.TipoCondicion.ContieneMaterial:
                    MostrarDropdownMateriales(); // Selección de material
                    break;
                case CondicionMesas.TipoCondicion.Vacía:
                case CondicionMesas.TipoCondicion.Llena:
                    MostrarDropdownBoolean(); // Selección booleana
                    break;
                default:
                    Debug.LogError("Condición no reconocida.");
                    break;
            }

        };
    }

}
