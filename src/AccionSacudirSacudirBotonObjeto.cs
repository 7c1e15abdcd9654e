/*
 * Shake action variant whose Sacudir yields once and does no work.
 */
using System.Collections;

public class AccionSacudirSacudirBotonObjeto : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
