using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Recetas))]
public class ControladorObjetivo : MonoBehaviour
{
    public int iMateriales;
    public Sprite materialSprite;
    public Image imageMaterial;
    public Materiales materialesObjetos;
    public ControladorEntrega cEntrega;
    public Image[] imagenesCantidades;
    public GameObject gCantidades;
    public GameObject gPrefImagen;
    public int iMaxObj;
    public Objetivo objetivo;
    private void Start()
    {
        cEntrega=FindAnyObjectByType<ControladorEntrega>();
        materialSprite=materialesObjetos.materialSprite;
        imageMaterial.sprite=materialSprite;
        imagenesCantidades=gCantidades.GetComponentsInChildren<Image>();
    }

    /// <summary>
    /// Replaces all slot images with iMaxObj fresh ones. Destroy is deferred to end of frame, so
    /// the old images are taken out of gCantidades first and the final GetComponentsInChildren
    /// returns only the new ones.
    /// </summary>
    public void AgregarImagenesMat(){
        imagenesCantidades=gCantidades.GetComponentsInChildren<Image>();

        foreach (var img in imagenesCantidades)
        {
            img.transform.SetParent(transform); // se saca de las cantidades porque Destroy es al final del frame
            Destroy(img.gameObject); //destruye los gameObjects de imagen para instancias
        }
        imagenesCantidades = new Image[0]; //resetea la variable de imageCantidades
        for (int i = 0; i < iMaxObj; i++)
        {
            Instantiate(gPrefImagen,gCantidades.transform);
        }
        imagenesCantidades=gCantidades.GetComponentsInChildren<Image>(); //actualiza los nuevo objetos resultantes
    }
    public void AsignarVariablesMatBasic(ControladorEntrega cEntregaF){ //entrega de objetos
        cEntrega=cEntregaF; // Asigne el controlador de entrega que es unico
        print("En asignar Variable EN CONTROLADOR OBJETIVOS");   
        print("Esta es la cantidad: "+ cEntrega.ContarMaterial(materialesObjetos.objeto)+" de este material: "+materialesObjetos.objeto);
        int cMaterialEntregado=cEntrega.ContarMaterial(materialesObjetos.objeto);
        // Assumes imagenesCantidades holds at least iMaxObj images. E.g. 2 delivered, 4 slots: two
        // green, two white.
        for (int i = 0; i < iMaxObj; i++)
        {
            if( i<cMaterialEntregado){// si i es menor a la cantidad de materiales puestos
                imagenesCantidades[i].color=Color.green; 
            }else{
                imagenesCantidades[i].color=Color.white; 
            }
        }
    }
}
