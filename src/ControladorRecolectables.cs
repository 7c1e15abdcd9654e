using DG.Tweening;
using UnityEngine;

/// <summary>
/// A breakable board object. Each hit costs one life, and a broken object can drop a material.
/// </summary>
public class ControladorRecolectables : MonoBehaviour
{
    public ControladorObjetos controladorObjetos;
    public ControladorVidas controladorVidas;
    public int vida;
    public Animator animator;
    public bool bInteractuar;
    public GameObject gLugarObjeto;
    public GameObject gContenido;
    public GameObject gpDrop;
    //Por si se rompe con la herramienta correcta
    public Materiales gHerramienta;
    public ButtonManager buttonManager;

    public Vector2 casillaDrop;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        controladorObjetos = GetComponent<ControladorObjetos>();
        animator = GetComponent<Animator>();
        // Starting life is copied from the material, so each instance counts down separately.
        vida = controladorObjetos.materiales.vida;
    }

    //Esta funcion ocupa un tween para cambiar sus valores y ejecutarlo en la funcion RecolectarObjeto
    public Tween GestorVidas()
    {
        //Se activan los cubos
        controladorVidas.ActivarCubos();
        //Se le asignan los valores de vida
        Tween tween = controladorVidas.QuitarVidaCubo(vida);
        //Le quitan los valores de vida
        vida--;
        return tween;

    }

    public Tween CrearObjeto(ControladorCasilla cPosterior)
    {
        //Se genera el objeto
        GameObject go = Instantiate(gpDrop);
        // A null tween means the board did not accept the drop on casillaDrop.
        Tween tween = GameObject.FindAnyObjectByType<ControladorTablero>().AsignarObjetoCasilla(go, casillaDrop);
        if (tween == null)
        {
            // Fallback: the drop rises one unit over one second at the next cell, shrinks to zero
            // over one second, then is destroyed.
            go.transform.position = cPosterior.gLugar.transform.position;
            Vector3 posicionFinal = new(go.transform.position.x, go.transform.position.y + 1, go.transform.position.z);
            tween = go.transform.DOMove(posicionFinal, 1)
            .OnComplete(() =>
            {
                go.transform.DOScale(Vector3.zero, 1)
                .OnComplete(() =>
                {
                    Destroy(go);
                });
            });
        }

        return tween;
    }

}
