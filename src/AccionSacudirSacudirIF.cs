/*
 * Shake action subclass whose Sacudir only yields once.
 */
using System.Collections;

public class AccionSacudirSacudirIF : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
