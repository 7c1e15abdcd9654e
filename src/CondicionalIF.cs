/*
 * Drives a condition-picking panel. CondicionalIFCorrutina opens the panel, resets the choices to
 * their defaults, clears the movement controller's bPulsarBoton, and then waits until CambiarBool
 * sets baux. After that it marks the caller's condition as confirmed and hides the panel. The
 * Cambiar methods map integer indices to a material, a comparison string and a quantity, which
 * suits UI callbacks. cMovimiento is found in Start, so the coroutine needs Start to have run
 * first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class CondicionalIF : MonoBehaviour
{
    public GameObject panel;
    public Button botonConfirmar;
    public Materiales.Objetos materialSeleccionado;
    public enum Condiciones
    {
        Me,
        MeIg,
        IgIg,
        IgMa,
        Ma
    }
    public ControladorMovimiento cMovimiento;
    public string condicionSeleccionada;
    public int cantidadSelecionada;
    public bool baux = false;

    public IEnumerator CondicionalIFCorrutina(FuncionesBotones fb)
    {
        panel.SetActive(true);
        print("En corrutina de if");
        // The defaults are reapplied on every call: quantity 1, condition index 0 (<) and material
        // index 0 (Leña).
        CambiarCantidad(1);
        CambiarCondicion(0);
        CambiarMaterial(0);
        cMovimiento.bPulsarBoton = false;
        // This polls once per frame and stays here until CambiarBool runs.
        while (!baux)
            yield return null;
        fb.condicionConfirmada = true;
        panel.SetActive(false);
        yield return null;
        // The flag is reset only after the panel closes and one more frame passes, so the next
        // call starts waiting again.
        baux = false;

    }
    public void CambiarBool()
    {
        baux = true;
    }
    public void CambiarCantidad(int cant)
    {
        cantidadSelecionada = cant;
    }
    public void CambiarMaterial(int indiceMaterial)
    {
        // Indices 0, 1 and 2 select Leña, Roca and Metal; any other value falls back to Leña. For
        // example, 5 gives Leña.
        switch (indiceMaterial)
        {
            case 0:
                materialSeleccionado = Materiales.Objetos.Leña;
                break;
            case 1:
                materialSeleccionado = Materiales.Objetos.Roca;
                break;
            case 2:
                materialSeleccionado = Materiales.Objetos.Metal;
                break;
            default:
                materialSeleccionado = Materiales.Objetos.Leña;
                break;
        }
    }
    public void CambiarCondicion(int condicion)
    {
        // Indices 0 to 4 map to "<", "<=", "==", "=>" and ">" in that order; any other value falls
        // back to "<".
        switch (condicion)
        {
            case 0:
                condicionSeleccionada = "<";
                break;
            case 1:
                condicionSeleccionada = "<=";
                break;
            case 2:
                condicionSeleccionada = "==";
                break;
            case 3:
                condicionSeleccionada = "=>";
                break;
            case 4:
                condicionSeleccionada = ">";
                break;
            default:
                condicionSeleccionada = "<";
                break;
        }
    }
    void Start()
    {
        cMovimiento = FindAnyObjectByType<ControladorMovimiento>();
    }
    void Update()
    {

    }
}
