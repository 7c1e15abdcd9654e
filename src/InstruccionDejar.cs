/*
 * Puts down what the robot carries, with the result chosen by what the target tile holds. On an
 * empty tile the object tweens over and becomes the tile's content. A Mesas tile receives it
 * through ControladorMesas.AgregarObjeto. An Entrega tile accepts it only when the material is
 * wanted and the goal is not yet met; it then animates the object away and rechecks the goal.
 * Cintas only logs, and other kinds stop.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InstruccionDejar : IInteractuarConMaterial
{
    public IEnumerator Ejecutar(ControladorRobots robot, ControladorCasilla casilla, Recetas receta)
    {
        Debug.Log("Ejecutando instrucción: Dejar");
        // If the robot carries nothing, none of the branches run and the coroutine just yields one
        // frame.
        if (robot.gContenido != null)
        {
            Debug.Log("El robot si tenia contenido");
            if (casilla.gContenido != null)
            {

                // The tile content must have a ControladorObjetos component, because its material
                // kind picks the branch.
                switch (casilla.gContenido.GetComponent<ControladorObjetos>().materiales.tipos)
                {
                    case Materiales.Tipos.Cintas:
                        Debug.Log("Deje un objeto");
                        break;
                    case Materiales.Tipos.Mesas:
                        Debug.Log("La casilla si tenia un objeto de tipo mesas");
                        ControladorMesas cMesas = casilla.gContenido.GetComponent<ControladorMesas>();
                        if (robot.gContenido == null) yield break;

                        // Animación para mover el objeto
                        Tween moverObjeto = robot.gContenido.transform.DOMove(casilla.gLugar.transform.position, 1f);
                        // The table is given the object only after the one-second move has
                        // finished.
                        yield return moverObjeto.WaitForCompletion();
                        cMesas.AgregarObjeto(robot.gContenido);
                        robot.DejarObjeto();
                        Debug.Log("Deje un objeto");
                        break;
                    case Materiales.Tipos.Entrega:
                        Debug.Log("Material en la casilla ENTREGABLE");
                        ControladorEntrega cEntrega = robot.cEntrega;
                        Materiales materiales = robot.gContenido.GetComponent<ControladorObjetos>().materiales;
                        Debug.Log("Antes del if");
                        // The carried material's index in the wanted list also selects the
                        // matching objective. For example, a material at index 2 updates
                        // cObjetivos[2].
                        int iPosMaterial = cEntrega.materiales.IndexOf(materiales);

                        // An unwanted material ends the coroutine, and the robot keeps carrying
                        // it.
                        if (iPosMaterial == -1) yield break;
                        Debug.Log("despues del if");

                        // The goal is checked before accepting, so nothing is delivered once
                        // cumplioObjetivo is already true.
                        robot.cMovimiento.controladorRecompensa.controladorEntrega.ComprobarObjetivo();

                        if (robot.cMovimiento.controladorRecompensa.controladorEntrega.cumplioObjetivo)
                        {
                            Debug.Log("Ya se cumplio el objetivo");
                            yield break;
                        }
                        Debug.Log(" NOSEE cumplio el objetivo");
                        // The object is registered as delivered, and its objective updated, before
                        // any animation plays.
                        cEntrega.ObjetosContenidosInput.Add(robot.gContenido);

                        cEntrega.cObjetivos[iPosMaterial].AsignarVariablesMatBasic(cEntrega);
                        // Animación para mover el objeto DESDE EL ROBOT hasta la casilla
                        Tween moverObj = robot.gContenido.transform.DOMove(casilla.gLugar.transform.position, 1f);

                        yield return moverObj.WaitForCompletion();

                        // Animación para hacer desaparecer el objeto
                        Tween desaparecerObj = robot.gContenido.transform.DOScale(Vector3.zero, 0.5f);

                        // Shrinking to zero after the move makes the object vanish on the tile.
                        yield return desaparecerObj.WaitForCompletion();


                        robot.DejarObjeto();
                        robot.ActualizarInventarioUI();

                        // The goal is checked again so that delivering the last needed item can
                        // set cumplioObjetivo.
                        robot.cMovimiento.controladorRecompensa.controladorEntrega.ComprobarObjetivo();
                        yield break;
                    default:
                        Debug.Log("En la instruccion dejar no hay un caso para este tipo");
                        yield break;

                }



            }
            else
            {
                // The tile takes the object first. Then the object tweens over, the robot drops
                // it, and it is shown and parented under the tile's slot.
                casilla.gContenido = robot.gContenido;

                // Animación para mover el objeto
                Tween moverObjeto = robot.gContenido.transform.DOMove(casilla.gLugar.transform.position, 1f);
                yield return moverObjeto.WaitForCompletion();
                robot.DejarObjeto();

                // Activating, reparenting and snapping the position leave the object visible and
                // exactly on the slot, whatever its state while it was carried.
                casilla.gContenido.SetActive(true);
                casilla.gContenido.transform.SetParent(casilla.gLugar.transform);
                casilla.gContenido.transform.position = casilla.gLugar.transform.position;
                Debug.Log("Animación completada y objeto asignado a la casilla.");
            }


        }
        yield return null;
    }
}
