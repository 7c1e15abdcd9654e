/*
 * Shake action variant with a Sacudir that just yields one frame.
 */
using System.Collections;

public class AccionSacudirSacudirValor : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
