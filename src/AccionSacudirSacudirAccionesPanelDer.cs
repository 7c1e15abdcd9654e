/*
 * Shake action subclass; its Sacudir yields one frame and returns without shaking.
 */
using System.Collections;

public class AccionSacudirSacudirAccionesPanelDer : AccionDialogoSacudir
{
    public override IEnumerator Sacudir()
    {
        yield return null;
    }
}
