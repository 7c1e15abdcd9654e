/*
 * Snaps the content object of each cell in the row onto that cell's anchor position, skipping
 * cells without content.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Linea : MonoBehaviour
{
    public List<ControladorCasilla> lCasillas;

    public void OrdenarObjetos()
    {
        for (int i = 0; i < lCasillas.Count; i++)
        {
            if (lCasillas[i].gContenido != null)
                lCasillas[i].gContenido.transform.position = lCasillas[i].gLugar.transform.position;
        }
    }
}
