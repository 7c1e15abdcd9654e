/*
 * Shake action variant whose Sacudir only yields one frame and ends.
 */
using System.Collections;

public class AccionSacudirMesaEntrega : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
