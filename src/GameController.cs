/*
 * Declares the instruction and movement-direction enums nested in GameController; its Start and
 * Update hooks do nothing.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public enum Instruccion
    {
        Mover,
        Dejar,
        Tomar,
        Talar,
        Minar,
        Crear
    }
    public enum DireccionMovimiento
    {
        Izquierda,
        Derecha,
        Arriba,
        Abajo,
        RotDer,
        RotIzq
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
