/*
 * Holds the shared base for instructions that animate through a DOTween sequence, plus the
 * chopping instruction. InstruccionBase keeps one Sequence per instance, and GestorAnimacionActual
 * replaces it with a new empty one. Each Ejecutar calls it first and then appends its steps.
 * InstruccionTalar checks the tile's collectable and the robot's tool, registers the node, queues
 * hit and shake tweens, and once life is spent adds the topple, shrink and drop before waiting for
 * the whole sequence.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InstruccionBase
{
    public Sequence animacionActual;

    /// <summary>
    /// An active sequence is rewound to its start and then killed, so its targets go back to their
    /// start values before it is discarded. A null or inactive sequence is simply replaced.
    /// </summary>
    public void GestorAnimacionActual()
    {
        if (animacionActual != null && animacionActual.IsActive())
        {
            animacionActual.Restart();
            animacionActual.Kill();
        }
        animacionActual = DOTween.Sequence();
    }
}
public class InstruccionTalar : InstruccionBase, IInteractuarConMaterial
{
    public IEnumerator Ejecutar(ControladorRobots robot, ControladorCasilla casilla, Recetas receta)
    {

        
        GestorAnimacionActual();

        Debug.Log("Ejecutando instrucción: Talar");

        if (casilla.gContenido == null) yield break;

        if (!casilla.gContenido.TryGetComponent( out ControladorRecolectables controladorRecolectable))
            yield break;

        // A tool must be held, and its Materiales must equal the collectable's gHerramienta.
        // Holding no tool or a different one falls through to the log in the else branch.
        if (robot.gHerramienta != null && robot.gHerramienta.GetComponent<ControladorObjetos>().materiales == controladorRecolectable.gHerramienta)
        {
            // The Contains check stops the same tree from being added to the turn list twice.
            if (!robot.cMovimiento.controladorTurnos.controladorRecolectables.Contains(controladorRecolectable))
            {
                Debug.Log("No habia el recolectable");
                robot.cMovimiento.controladorTurnos.controladorRecolectables.Add(controladorRecolectable);
            }
            // GestorVidas must apply the hit before it returns, because vida is read just below.
            animacionActual.Append(controladorRecolectable.GestorVidas());
            Debug.Log(controladorRecolectable.vida);
            animacionActual.Append(controladorRecolectable.transform.DOShakeScale(1, 0.5f, 5));
            // When vida is zero or less, the topple, shrink and drop are queued after the shake.
            if (controladorRecolectable.vida <= 0)
            {
                Debug.Log("El arbol ya no tiene vida");

                // The saved scale is restored after hiding, so the inactive object keeps its
                // original size.
                Vector3 escalaOriginal = controladorRecolectable.transform.localScale;

                animacionActual.Append(controladorRecolectable.transform.DORotate(new Vector3(90, 0, 0), 0.5f).OnComplete(() =>
                    {
                        Debug.Log("¡Árbol derribado!");
                    }));

                animacionActual.Append(controladorRecolectable.transform.DOScale(Vector3.zero, 1
                ).OnComplete(() =>
                {
                    controladorRecolectable.gameObject.SetActive(false);
                    controladorRecolectable.transform.localScale = escalaOriginal;
                }
                )
                );
                // The drop is joined to the shrink step, so it plays at the same time instead of
                // after it.
                animacionActual.Join( controladorRecolectable.CrearObjeto(casilla));


            }

            // Only the matching-tool branch waits; every step queued above plays before the
            // coroutine goes on.
            yield return animacionActual.WaitForCompletion();
        }
        else
        {
            Debug.Log("No se puede talar");
        }
        yield return null;
    }
}
