/*
 * Shake action variant whose Sacudir yields one frame and ends.
 */
using System.Collections;

public class AccionSacudirSacudirCajaVerde : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
