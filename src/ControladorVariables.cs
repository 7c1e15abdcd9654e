/*
 * UI slot that shows one material's sprite and colors up to cantMaxObj count images: green for
 * held units and white for the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControladorVariables : MonoBehaviour
{

    public int cantMateriales;
    public Sprite materialSprite;
    public Sprite interrogacionSprite;

    public Image imageMaterial;

    public Materiales materialObjeto;
    public Materiales materialObjetoInterrogacion;

    public int cantMaxObj = 4;

    public ControladorInventario cInventario;

    public Image[] imagenesCantidades;
    public GameObject gCantidades;
    void Start()
    {
        imageMaterial.sprite = materialSprite;
        // Count images come from gCantidades and its children, and AsignarVariables reads the
        // first cantMaxObj of them.
        imagenesCantidades = gCantidades.GetComponentsInChildren<Image>();



    }

    public void AsignarVariables(int cant)
    {
        print("Esta es la cant en asignarVariable: " + cant);
        imageMaterial.sprite = materialObjeto.materialSprite;
        print("ESte es el material: " + materialObjeto);
        print("ESte es el sprite: " + imageMaterial.sprite);
        // For example, cant 2 with cantMaxObj 4 colors images 0 and 1 green and images 2 and 3
        // white; any count of four or more fills them all.
        for (int i = 0; i < cantMaxObj; i++)
        {
            if (i < cant)
            {
                imagenesCantidades[i].color = Color.green;
            }
            else
            {
                imagenesCantidades[i].color = Color.white;
            }
        }
    }


}
