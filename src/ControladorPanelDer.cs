/*
 * Right-panel component that, on Start, finds the scene objects named Variables and Acciones so
 * that robots can show them when selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControladorPanelDer : MonoBehaviour
{

    public GameObject gVariables;
    public GameObject gAcciones;


    void Start()
    {
        gVariables = GameObject.Find("Variables");
        gAcciones = GameObject.Find("Acciones");
    }

    /// <summary>
    /// Walks only the direct children of the given object and logs each one that has a Button
    /// component.
    /// </summary>
    void ObtenerComponentesHijos(GameObject objetoPadre)
    {
        // Itera sobre los hijos del objeto
        for (int i = 0; i < objetoPadre.transform.childCount; i++)
        {
            Transform hijo = objetoPadre.transform.GetChild(i);

            // Verifica si el hijo tiene un componente Button
            if (hijo.TryGetComponent<Button>(out Button componente))
            {
                Debug.Log("Hijo: " + hijo.name + " tiene el componente MiComponente");
            }
        }
    }
}
