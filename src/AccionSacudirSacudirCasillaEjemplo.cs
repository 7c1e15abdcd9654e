/*
 * Shake action subclass with a one-frame Sacudir and no shake call.
 */
using System.Collections;

public class AccionSacudirSacudirCasillaEjemplo : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
