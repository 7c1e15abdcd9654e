/*
 * Shake action variant whose Sacudir yields one frame and returns.
 */
using System.Collections;

public class AccionSacudirSacudirMesaCrear : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
