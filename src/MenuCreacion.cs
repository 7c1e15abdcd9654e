/*
 * Runs the recipe-selection menu. At Start it builds one option button for each entry in recetas.
 * MenuCreacionCorrutina opens the panel, blocks the movement buttons through
 * ControladorMovimiento.bPulsarBoton, and checks each frame until an option click sets baux. The
 * click writes the chosen recipe into the waiting FuncionesBotones before the coroutine resumes,
 * and the coroutine then sets condicionConfirmada; PararCorrutina ends the wait instead and sets
 * condicionCancelada.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuCreacion : MonoBehaviour
{
    public GameObject panelGeneral;
    public GameObject panelMenuBorde;
    public GameObject panelMenuOpciones;
    public GameObject panel;

    public Button botonConfirmar;

    public Materiales.Objetos materialSeleccionado;

    public ControladorMovimiento cMovimiento;
    public FuncionesBotones fb;

    public string condicionSeleccionada;
    public int cantidadSelecionada;
    /// <summary>
    /// Set by an option click and cleared after each confirm or cancel, so each opening of the menu
    /// waits for a new click.
    /// </summary>
    public bool baux = false;

    public Materiales materialSeleccionado1;
    
    public List<Recetas> recetas;
    
    public GameObject prefabsOpcionesCreacion;
    public GameObject contentOpciones;

    public void CrearOpcionesRecetas()
    {
        for(int i = 0; i < recetas.Count; i++)
        {
            GameObject gOpcion = Instantiate(prefabsOpcionesCreacion, contentOpciones.transform);
            ControladorOpcionCreacion cOpcionCreacion = gOpcion.GetComponent<ControladorOpcionCreacion>();
            cOpcionCreacion.recetaObjeto = recetas[i];
            cOpcionCreacion.materialesObjetos = recetas[i].material;
            cOpcionCreacion.materialSprite = recetas[i].recetaSprite;

            gOpcion.GetComponent<Button>().onClick.RemoveAllListeners();

            // Listeners run in the order they were added, and both run during the click, before
            // the coroutine's next frame, so fb.receta is set by the time condicionConfirmada
            // becomes true. Each lambda captures the cOpcionCreacion of its own loop pass, so each
            // button assigns its own recipe.
            gOpcion.GetComponent<Button>().onClick.AddListener(()=> CambiarBool());
            gOpcion.GetComponent<Button>().onClick.AddListener(()=>AsignarCreacion(cOpcionCreacion));

        }
    }

    public IEnumerator MenuCreacionCorrutina(FuncionesBotones fbF)
    {
        fb = fbF;
        panelGeneral.SetActive(true);
        print("En corrutina de MenuCreacion");

        cMovimiento.bPulsarBoton = false;

        while(!baux)
        {
            yield return null;  
        }


        cMovimiento.bPulsarBoton = true;
        fb.condicionConfirmada = true;
        panelGeneral.SetActive(false);

        baux = false;
        yield return null;
    }

    /// <summary>
    /// Cancels the menu: the buttons come back on and the waiting FuncionesBotones learns that
    /// the choice was cancelled.
    /// </summary>
    public void PararCorrutina()
    {
        StopAllCoroutines();
        panelGeneral.SetActive(false);
        baux = false;
        cMovimiento.bPulsarBoton = true;
        fb.condicionCancelada = true;
    }

    public void AsignarCreacion(ControladorOpcionCreacion cOpcion)
    {
      fb.receta = cOpcion.recetaObjeto;   
    }

    public void CambiarBool()
    {
        baux = true;
    }

    void Start()
    {
        cMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        CrearOpcionesRecetas();
    }

    

  
}
