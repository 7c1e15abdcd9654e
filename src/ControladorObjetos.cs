/*
 * Data holder that links an object to its material, grid indices and cell.
 */
using UnityEngine;

public class ControladorObjetos : MonoBehaviour
{

    public Materiales materiales;

    public int indiceLinea;
    public int indiceCasilla;

    public GameObject casilla;

}
