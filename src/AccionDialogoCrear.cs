/*
 * Dialogue action that holds a GameObject reference; both of its coroutines yield one frame and
 * end.
 */
using System.Collections;
using UnityEngine;

public class AccionDialogoCrear : AccionDialogo
{
    public GameObject objetoCrear;
    public override IEnumerator Ejecutar()
    {
        yield return null;
    }

    public override IEnumerator CondicionEspera()
    {
        yield return null;
    }
}
