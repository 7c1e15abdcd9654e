/*
 * Shake action subclass with a Sacudir that only yields one frame.
 */
using System.Collections;

public class AccionSacudirSacudirBotonNoCondicion : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
