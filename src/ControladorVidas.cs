using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Marcas de vida de un arbol o una mena. Va en el objeto que agrupa las marcas (hijo del
/// recolectable), una marca hija por vida; esta oculto hasta el primer golpe.
/// </summary>
public class ControladorVidas : MonoBehaviour
{
    public void ActivarCubos()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Devuelve el tween que achica y oculta la marca de la vida que se pierde (vida 3 quita la
    /// tercera marca). Sin marca para esa vida devuelve una secuencia vacia.
    /// </summary>
    public Tween QuitarVidaCubo(int vida)
    {
        int indice = vida - 1;
        if (indice < 0 || indice >= transform.childCount)
        {
            return DOTween.Sequence();
        }
        GameObject cubo = transform.GetChild(indice).gameObject;
        Vector3 escalaOriginal = cubo.transform.localScale;
        return cubo.transform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
        {
            cubo.SetActive(false);
            cubo.transform.localScale = escalaOriginal;
        });
    }

    /// <summary>
    /// Le devuelve al recolectable la vida de su material, lo vuelve a activar y a levantar si se
    /// habia caido, y repone las marcas (ocultas hasta el proximo golpe).
    /// </summary>
    public IEnumerator ResetearVidas(ControladorRecolectables recolectable)
    {
        recolectable.vida = recolectable.controladorObjetos.materiales.vida;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
        gameObject.SetActive(false);
        if (!recolectable.gameObject.activeSelf)
        {
            // Talar y minar lo dejan acostado (rotado 90 en X) y desactivado
            recolectable.gameObject.SetActive(true);
            yield return recolectable.transform.DORotate(Vector3.zero, 0.5f).WaitForCompletion();
        }
        yield return null;
    }
}
