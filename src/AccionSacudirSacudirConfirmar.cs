/*
 * Shake action variant; Sacudir yields a single frame, nothing more.
 */
using System.Collections;

public class AccionSacudirSacudirConfirmar : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
