/*
 * Shake action variant whose Sacudir yields a single frame and does nothing else.
 */
using System.Collections;
using UnityEngine;

public class AccionSacudirRobot : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
