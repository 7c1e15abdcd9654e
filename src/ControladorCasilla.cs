/*
 * Grid cell component that stores its row and cell indices, its terrain type and the object it
 * contains. In the editor it draws a green unit wire cube, and a blue line and sphere to any
 * contained object.
 */
using UnityEngine;

[System.Serializable]
public class ControladorCasilla : MonoBehaviour
{

    public GameObject gContenido;
    public GameObject gLugar;

    public int indiceCasilla;
    public int indiceLinea;

    public TiposTerreno tipoTerreno;



    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(transform.position, Vector3.one);

        // Dibuja una línea desde la casilla al objeto que contiene
        if (gContenido != null)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.position, gContenido.transform.position);
            Gizmos.DrawSphere(gContenido.transform.position, 0.2f);
        }
    }

}
