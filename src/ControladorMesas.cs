/*
 * Table component that shares the inventory component on its own GameObject. A click is handled
 * only while the movement controller's bPulsarBoton flag is set. It opens the table inventory
 * panel, rebuilds the recipe options menu and fills the table inventory view from this inventory.
 * Adding and dropping objects go through the inventory's table methods.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ControladorMesas : MonoBehaviour
{

    public ControladorInventario controladorInventario;
    public ControladorMovimiento cMovimiento;
    public GameObject gLugar;
    public GameObject gObjetoContenido;


    public Transform tPanelInventarioMesa;

    public Transform tPanelCentralDer;
    public Transform tPanelCentralIzq;

    public bool bMenuActivo;

    public Materiales objetoCreado;
    void Start()
    {
        controladorInventario = GetComponent<ControladorInventario>();
        cMovimiento = FindAnyObjectByType<ControladorMovimiento>();
    }

    private void OnMouseDown()
    {
        if (!cMovimiento.bPulsarBoton)
        {
            return;
        }
        tPanelInventarioMesa.gameObject.SetActive(true);
        bMenuActivo = true;
        ControladorCrearOpcionesRecetas cCrearOpciones = FindAnyObjectByType<ControladorCrearOpcionesRecetas>();
        ControladorInventarioObjetosMesa cInventarioObjMesas = FindAnyObjectByType<ControladorInventarioObjetosMesa>();
        cCrearOpciones.CrearOpcionesMenu();
        cInventarioObjMesas.AsignarObjetosInventario(controladorInventario);
    }

    public void AgregarObjeto(GameObject obj)
    {
        controladorInventario.AgregarObjetoMesas(obj, this);
    }

    public void DejarObjeto()
    {
        controladorInventario.DejarObjetoMesas(this);
    }
    public Tween GenerarObjetoPrefab(GameObject obj)
    {
        print("Se llamo a la funcion: GenerarObjetoPrefab");
        Vector3 v3EscalaObjeto;
        // Spawns a copy at the table spot with zero scale and grows it back to the prefab's own
        // scale over one second. The copy is registered in the inventory before the tween plays.
        GameObject objGenerado = Instantiate(obj);
        v3EscalaObjeto = objGenerado.transform.localScale;
        objGenerado.transform.localScale = Vector3.zero;
        objGenerado.transform.position = gLugar.transform.position;
        controladorInventario.AgregarObjetoMesas(objGenerado, this);
        return objGenerado.transform.DOScale(v3EscalaObjeto, 1);


    }

}
