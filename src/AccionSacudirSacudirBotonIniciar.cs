/*
 * Shake action variant; Sacudir yields one frame and calls no shake.
 */
using System.Collections;

public class AccionSacudirSacudirBotonIniciar : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
