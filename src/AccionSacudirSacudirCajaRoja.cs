/*
 * Shake action subclass; its Sacudir just yields a single frame.
 */
using System.Collections;

public class AccionSacudirSacudirCajaRoja : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
