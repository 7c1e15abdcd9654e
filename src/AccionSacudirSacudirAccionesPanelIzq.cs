/*
 * Shake action subclass whose Sacudir yields once and then finishes.
 */
using System.Collections;

public class AccionSacudirSacudirAccionesPanelIzq : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
