/*
 * Mining instruction. When the tile holds a ControladorRecolectables and the robot's tool material
 * equals the one it needs, the node is registered with the turn controller. Its life loss and a
 * shake are chained into a DOTween sequence. Once vida is zero or less, a topple, a
 * shrink-and-hide and the spawned drop are added, and the coroutine waits for the whole sequence.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InstruccionMinar : InstruccionBase, IInteractuarConMaterial
{
    public IEnumerator Ejecutar(ControladorRobots robot, ControladorCasilla casilla, Recetas receta)
    {
        // This starts a fresh sequence and discards any one still running from an earlier call on
        // this instance.
        GestorAnimacionActual();

        Debug.Log("Ejecutando instrucción: Minar");

        if (casilla.gContenido == null) yield break;

        if (!casilla.gContenido.TryGetComponent(out ControladorRecolectables controladorRecolectable))
            yield break;

        // Sin herramienta, o con otra, no se mina
        if (robot.gHerramienta != null && robot.gHerramienta.GetComponent<ControladorObjetos>().materiales == controladorRecolectable.gHerramienta)
        {
            // The Contains check keeps each node in the turn list only once, however many times it
            // is mined.
            if (!robot.cMovimiento.controladorTurnos.controladorRecolectables.Contains(controladorRecolectable))
            {
                Debug.Log("No habia el recolectable");
                robot.cMovimiento.controladorTurnos.controladorRecolectables.Add(controladorRecolectable);
            }
            // vida is read right after this call, so GestorVidas must already have applied the hit
            // when it returns.
            animacionActual.Append(controladorRecolectable.GestorVidas());
            Debug.Log(controladorRecolectable.vida);
            animacionActual.Append(controladorRecolectable.transform.DOShakeScale(1, 0.5f, 5));
            // At zero or below, the destruction steps are queued after the shake in the same
            // sequence.
            if (controladorRecolectable.vida <= 0)
            {
                Debug.Log("La mena ya no tiene vida");

                // The scale is saved before shrinking so the object gets its original size back
                // once it is deactivated.
                Vector3 escalaOriginal = controladorRecolectable.transform.localScale;

                animacionActual.Append(controladorRecolectable.transform.DORotate(new Vector3(90, 0, 0), 0.5f).OnComplete(() =>
                {
                    Debug.Log("¡Mena derribado!");
                    }));

                animacionActual.Append(controladorRecolectable.transform.DOScale(Vector3.zero, 1
                ).OnComplete(() =>
                {
                    controladorRecolectable.gameObject.SetActive(false);
                    controladorRecolectable.transform.localScale = escalaOriginal;
                }
                )
                );
                // Join runs the drop creation at the same time as the shrink instead of after it.
                animacionActual.Join(controladorRecolectable.CrearObjeto(casilla));


            }

            // The wait happens only when the tool matches; the other path just logs.
            yield return animacionActual.WaitForCompletion();
        }
        else
        {
            Debug.Log("No se puede talar");
        }
        yield return null;
    }
}
