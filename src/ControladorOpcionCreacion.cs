/*
 * Shows a craftable option: on Start it finds the delivery controller, puts the material's sprite
 * into imageMaterialCrear, then adds one image under gMatNecesarios for each recipe entry. Each
 * call to AsignarVariablesMatBasic adds more images without removing the earlier ones.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Recetas))]
public class ControladorOpcionCreacion : MonoBehaviour
{
    public int iMateriales;
    public Sprite materialSprite;
    public Image imageMaterialCrear;
    public GameObject imagePrefMaterialNecesario;
    public int iMaxObj=4;
    public Recetas recetaObjeto;
    public Materiales materialesObjetos;
    public ControladorEntrega cEntrega;
    public Image[] imagenesMatNecesarios;
    public GameObject gMatNecesarios;
    public Objetivo objetivo;
    private void Start()
    {
        cEntrega=FindAnyObjectByType<ControladorEntrega>();
        materialSprite=materialesObjetos.materialSprite;
        imageMaterialCrear.sprite=materialSprite;
        AsignarVariablesMatBasic(cEntrega);
            
    }
    public void AsignarVariablesMatBasic(ControladorEntrega cEntregaF){ //entrega de objetos
        cEntrega=cEntregaF; // Asigne el controlador de entrega que es unico
        print("En asignar Variable EN CONTROLADOR OBJETIVOS");   
        for (int i = 0, obRec=recetaObjeto.lObjetos.Count; i < obRec; i++)
        {
            print("cree una imagen");
            var imagen=Instantiate(imagePrefMaterialNecesario,gMatNecesarios.transform).GetComponent<Image>();
            // lMateriales is read in step with lObjetos, so it needs at least as many entries;
            // e.g. a 3-item recipe reads lMateriales[0] to [2].
            imagen.sprite=recetaObjeto.lMateriales[i].materialSprite;
        }
    }
}
