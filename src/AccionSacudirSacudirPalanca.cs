/*
 * Shake action subclass; its Sacudir yields one frame without shaking.
 */
using System.Collections;

public class AccionSacudirSacudirPalanca : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
