using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Tracks the current stage objective, its material rows, the robot's delivered inventory, and the
/// house model for each stage.
/// </summary>
public class ControladorEntrega : MonoBehaviour
{
    public GameObject panelObjetivos; //Es el parent que tiene todos los objetivos
    public GameObject preObjetivo;
    /// <summary>
    /// Index into objetivos. The label below assumes five stages, for example 0 shows "(1/5)".
    /// </summary>
    public int iObjetivo;
    public List<Objetivo> objetivos;
    public List<Materiales> materiales;
    public ControladorObjetivo[] cObjetivos;
    public ControladorDialogos controladorDialogos;
    //La lista representa los objetos que tiene el robot en su inventario
    public List<GameObject> ObjetosContenidosInput;
    //Se guardan todas las casas/procesos que va a ir instanciando dependiendo del estado
    public List<GameObject> procesoCasas;
    //Es el que se instancia
    public GameObject casaActual;
    //Es la casa vacia por donde se va a posicionar la casa
    public GameObject infoCasas;

    public TextMeshProUGUI textoObjetivo;

    //Esta variable representa cuando el robot ya no tiene objetos que se necesitan para terminar el ovjetivo
    public bool cumplioObjetivo;

    //Se le asignan los objetivos que cumplira el player en el estado correspondiente
    public void AsignarObjetivos()
    {
        //Contolador del componente del objeto material
        cObjetivos = panelObjetivos.GetComponentsInChildren<ControladorObjetivo>()
        .Where(c => c != null && c.gameObject != null)
        .ToArray();

        //Se destruyen los objetivos anteriormente cumplidos
        for (int i = 0; i < cObjetivos.Length; i++)
        {
            // The objective is reparented first, because Destroy only takes effect at frame end
            // and the old rows would otherwise stay under the panel until then.
            cObjetivos[i].transform.SetParent(gameObject.transform);
            Destroy(cObjetivos[i].gameObject);
        }
        materiales.Clear();
        //Se instancias y asignan los nuevos objetivos a cumplir
        for (int i = 0; i < objetivos[iObjetivo].materialesNecesarios.Count; i++)
        {
            //Se instancia un objeto objetivo
            ControladorObjetivo cObjetivo = Instantiate(preObjetivo, panelObjetivos.transform).GetComponent<ControladorObjetivo>();

            //Se asignan los valores correspondientes
            cObjetivo.materialesObjetos = objetivos[iObjetivo].materialesNecesarios[i].material; //Se asigna el material requerido
            // Every row shares the same Objetivo asset, and iMaxObj holds that row's required
            // count.
            cObjetivo.objetivo = objetivos[iObjetivo];         //Se le asigna el objetivo requerido  
            cObjetivo.iMaxObj = objetivos[iObjetivo].materialesNecesarios[i].cantidadRequerida;
            cObjetivo.AgregarImagenesMat();
            materiales.Add(cObjetivo.materialesObjetos);
        }
        textoObjetivo.text = "(" + (iObjetivo + 1).ToString() + "/5) Objetivo:";
        // Read again so the array holds only the new rows, since the old ones were detached above.
        cObjetivos = panelObjetivos.GetComponentsInChildren<ControladorObjetivo>();

    }

    //Esta funcion se encarga de verificar si ya se cumplieron todos los objetivos que se necesitaban para pasar de estado
    public void ComprobarObjetivo()
    {
        // Every material must reach its required count; the first one short returns and leaves
        // cumplioObjetivo unchanged.
        foreach (var mat in objetivos[iObjetivo].materialesNecesarios)
        {
            print("Contar: " + ContarMaterial(mat.material.objeto));
            print("Cantidad de material requerida: " + mat.cantidadRequerida);
            // Duplicate copies count, so 3 stones delivered against 2 required passes.
            if (mat.cantidadRequerida <= ContarMaterial(mat.material.objeto))
            {
                print("Se cumplio un objetivo de este material: " + mat.material.objeto);
            }
            else
            {
                print("No se cumplio este material: " + mat.material.objeto);
                return;
            }

        }
        //Esta condicional solo cambia una variable para que el robot pueda pasar a esperar que se le asigne un nuevo dialogo
        cumplioObjetivo = true;
    }

    //Se realiza cuando termina la ejecucion de los programas
    public void AsignarDatosDeSiguienteObjetivo()
    {
        //Si no se cumplio no deja pasar
        if (!cumplioObjetivo)
        {
            // Called at the end of every run; it does nothing until ComprobarObjetivo has set the
            // flag.
            return;
        }
        // Reset first so a second call does not advance two stages.
        cumplioObjetivo = false;
        // Las casas se cambian de acuerdo al objetivo
        InstanciarCasa();
        //Se le asigna el objetivo en el que estaba para generar bien la recompensa
        GameObject.FindAnyObjectByType<ControladorRecompensa>().objetivoActual = objetivos[iObjetivo];
        // Nothing limits this index, so objetivos must contain an entry beyond the last stage that
        // can be completed.
        iObjetivo++;

        //Se encarga de asignar los materiales iniciales del objetivo
        AsignarObjetivos();
        //Se asigna el indice del dialogo en el controladorDialogo
        controladorDialogos.indiceDialogo = objetivos[iObjetivo].indiceDialogo;
        print("ESTE ES EL INDICE DESPUES DEL COMPROBAR: " + controladorDialogos.indiceDialogo);
        //Se activa el panel y despliega el dialogo
        controladorDialogos.panelDialogo.SetActive(true);
        controladorDialogos.MostrarDialogo(controladorDialogos.indiceDialogo.ToString());
        controladorDialogos.controladorMovimiento.PulsarDesactivarBotones();
        controladorDialogos.botonIniciar.SetActive(false);
        //Se limpia la lista de los objetos que tiene el robot en su inventario, por lo que este queds vacio
        ObjetosContenidosInput.Clear();

    }
    //Este metodo se encarga de instanciar la casa correspondiente
    private void InstanciarCasa()
    {
        // Only stages 0 to 2 change the house, and procesoCasas needs at least three prefabs.
        if (iObjetivo <= 2) //Si el objetivo esta entre 0 y 2
        {
            if (casaActual != null)
            {  //Se destruye la casa actual
                Destroy(casaActual);
            }//Se instancia la nueva casa con el nuevo estado
            // The house is placed in world space at the infoCasas marker, with no parent.
            casaActual = Instantiate(procesoCasas[iObjetivo]);
            //Se le asigna la posicion en el punto vacio de la pantalla
            casaActual.transform.position = infoCasas.transform.position;
        }
    }

    //Este metodo se usa al confirmar el objetivo y regresa si el objeto se elimino
    public bool UsarMaterial(Materiales.Objetos tipo)
    {
        //Se recorren todos los objetos que hay en el inventario
        for (int i = 0; i < ObjetosContenidosInput.Count; i++)
        {
            //Si se encuentra el tipo de dicho material
            if (ObjetosContenidosInput[i].GetComponent<ControladorObjetos>().materiales.objeto == tipo)
            {
                print("Se elimino este material: " + tipo);
                //Se elimina
                ObjetosContenidosInput[i].SetActive(false);
                //Eliminalo de la lista
                ObjetosContenidosInput.RemoveAt(i);
                // Returning right after RemoveAt avoids skipping items as the indexes shift.
                return true;
            }
        }
        // False means none of this type is left in the inventory.
        return false;
    }
    //Se encarga de contar los objetos que posee el robot en su inventario
    public int ContarMaterial(Materiales.Objetos tipo)
    {
        // Counts every inventory object whose material matches, including duplicates.
        int i = 0;
        //Se recorren los objetos en el inventario
        foreach (var objeto in ObjetosContenidosInput)
        {
            if (objeto.GetComponent<ControladorObjetos>().materiales.objeto == tipo)
            {
                i++;
            }
        }
        return i;
    }
}
