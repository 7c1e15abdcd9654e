/*
 * Abstract ScriptableObject base for dialogue actions; each subclass supplies the Ejecutar and
 * CondicionEspera coroutines and tags itself with an Acciones value.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public abstract class AccionDialogo : ScriptableObject
{
    public Sequence animacionActual;
    public Acciones accion;

    public enum Acciones
    {
        Crear,
        Sacudir
    }
    public abstract IEnumerator Ejecutar();
    public abstract IEnumerator CondicionEspera();
}
