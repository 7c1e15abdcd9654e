/*
 * Abstract dialogue action for scale-shaking one GameObject with DOTween. Subclasses implement
 * Sacudir and can call SacudirObjeto, the shared helper that shakes objetoSacudir.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public abstract class AccionDialogoSacudir : AccionDialogo
{
    public GameObject objetoSacudir;
    public abstract IEnumerator Sacudir();
    protected IEnumerator SacudirObjeto(float duracion = 1f, float intensidad = 1f, int vibracion = 10)
    {
        // With no target assigned, it logs a warning and ends without starting a tween.
        if (objetoSacudir == null)
        {
            Debug.LogWarning("ObjetoSacudir no asignado.");
            yield break;
        }

        // The last two arguments set the shake randomness to 90 and fade the shake out toward its
        // end.
        yield return objetoSacudir.transform.DOShakeScale(duracion, intensidad, vibracion, 90, true);
    }

    public override IEnumerator Ejecutar()
    {
        yield return null;
    }

    public override IEnumerator CondicionEspera()
    {
        yield return null;
    }
}
