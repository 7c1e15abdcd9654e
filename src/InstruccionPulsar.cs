/*
 * Lever instruction. When the tile holds a ControladorPalanca, it shakes the lever, gathers
 * pending rewards, spawns the first reward's prefab on a randomly chosen chest and adds the lever
 * to the turn controller's list.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InstruccionPulsar : InstruccionBase, IInteractuarConMaterial
{
    public IEnumerator Ejecutar(ControladorRobots robot, ControladorCasilla casilla, Recetas receta)
    {
        GestorAnimacionActual();
        Debug.Log("En pulsar");
        if (casilla.gContenido != null)
        {
            Debug.Log("Habia objeto");
            if (casilla.gContenido.TryGetComponent<ControladorPalanca>(out var palanca))
            {
                if (palanca != null)
                {
                    Debug.Log("Tenia palanca");
                    // Animación de temblor
                    yield return palanca.transform.DOShakeScale(0.5f, 1, 10, 90, true).WaitForCompletion();

                    // With int arguments, Random.Range excludes the upper bound, so with 3 chests
                    // the index is 0, 1 or 2. The chest is picked before the rewards are checked.
                    int cofreRandom = Random.Range(0, palanca.cofres.Count);
                    palanca.ObtenerRecompensasPendientes();
                    // With no pending reward, the coroutine ends after the shake and no chest is
                    // filled.
                    if (palanca.lRecompensa.Count < 1) yield break;
                    Objetivo.Recompensa recompensa = palanca.lRecompensa[0];

                    // Only the first pending reward is spawned, and the coroutine waits for the
                    // chest's generation tween.
                    yield return palanca.cofres[cofreRandom].GetComponent<ControladorMesas>().GenerarObjetoPrefab(recompensa.material.materialPrefab).WaitForCompletion();
                    palanca.turnos.controladorPalancas.Add(palanca);
                    palanca.lRecompensa = null;


                }
            }
        }
        yield return null;
    }
}
