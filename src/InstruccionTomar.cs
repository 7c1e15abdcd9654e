/*
 * Pick-up instruction whose behaviour depends on the kind of object on the tile. A material goes
 * into the robot if ComprobarInventario allows it. A tool is parented to the robot's tool slot and
 * hidden, but only when the robot has no tool yet. Tables and chests give up their first stored
 * object under the same inventory check, and chests also withdraw a pending reward. Entrega and
 * other kinds do nothing.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InstruccionTomar : InstruccionBase, IInteractuarConMaterial
{
    public IEnumerator Ejecutar(ControladorRobots robot, ControladorCasilla casilla, Recetas receta)
    {      
            GestorAnimacionActual();
            if (casilla.gContenido != null)
        {
            // The tile content must have a ControladorObjetos component, since its material kind
            // picks the case.
            switch (casilla.gContenido.GetComponent<ControladorObjetos>().materiales.tipos)
            {
                case Materiales.Tipos.Entrega:
                    break;
                case Materiales.Tipos.Material:
                    if (robot.ComprobarInventario(casilla.gContenido.GetComponent<ControladorObjetos>().materiales))
                    {
                        // The tile is cleared right after the pickup is queued, before the
                        // animation finishes.
                        animacionActual.Append(robot.AgregarObjeto(casilla.gContenido));
                        casilla.gContenido = null;
                        yield return animacionActual.WaitForCompletion();
                    }
                    break;
                case Materiales.Tipos.Herramientas:
                    Debug.Log("Se interactuó con una Herramientas");
                    // A robot that already holds a tool leaves the new one on the tile.
                    if (robot.gHerramienta != null) yield break;

                    casilla.gContenido.transform.SetParent(robot.gLugarHerramientas.transform);
                    casilla.gContenido.transform.position = robot.gLugarHerramientas.transform.position;                    
                    robot.gHerramienta = casilla.gContenido;                    
                    // The tool is hidden once attached. Nothing is appended to the sequence in
                    // this case, so no animation is waited for.
                    casilla.gContenido.SetActive(false);
                    casilla.gContenido = null;
                    yield return animacionActual.WaitForCompletion();
                    break;
                case Materiales.Tipos.Mesas:
                    ControladorInventario cInventarioMesa = casilla.gContenido.GetComponent<ControladorInventario>();
                    // Only the first stored object is checked. An empty table, or one whose first
                    // item the inventory rejects, leaves this case with no change.
                    if (cInventarioMesa.ObjetosContenidos.Count == 0 || !robot.ComprobarInventario(cInventarioMesa.ObjetosContenidos[0].GetComponent<ControladorObjetos>().materiales)) break;
                    ControladorMesas cMesa = casilla.gContenido.GetComponent<ControladorMesas>();

                    Debug.Log("En tomar MESAS");

                    if (cMesa.gObjetoContenido != null || cInventarioMesa.ObjetosContenidos.Count > 0)
                    {
                        animacionActual.Append(robot.AgregarObjeto(cInventarioMesa.ObjetosContenidos[0]));
                        // This case returns without waiting for the queued pickup animation; the
                        // final yield waits only one frame.
                        cMesa.DejarObjeto();
                    }
                    else
                        Debug.Log("No habia objeto en la mesa");
                    break;
                case Materiales.Tipos.Cofre:
                    // Se comprueba el material de lo que hay en el cofre, como en la mesa
                    ControladorInventario cInventarioCofre = casilla.gContenido.GetComponent<ControladorInventario>();
                    // This is the same first-item inventory check as in the table case.
                    if (cInventarioCofre.ObjetosContenidos.Count == 0 || !robot.ComprobarInventario(cInventarioCofre.ObjetosContenidos[0].GetComponent<ControladorObjetos>().materiales)) break;
                    Debug.Log("En tomar COFRE");
                    if (casilla.gContenido.GetComponent<ControladorObjetos>() == null) yield break;
                    ControladorMesas cMesaCofre = casilla.gContenido.GetComponent<ControladorMesas>();
                    ControladorInventario cInventarioMesaCofre = casilla.gContenido.GetComponent<ControladorInventario>();
                    // The reward controller is reached through the chest's ControladorMesas, so
                    // the chest needs that component with cMovimiento set.
                    ControladorRecompensa cRecompensa = cMesaCofre.cMovimiento.controladorRecompensa;
                    if (cMesaCofre.gObjetoContenido != null || cInventarioMesaCofre.ObjetosContenidos.Count > 0)
                    {
                        Debug.Log("Se comprobo que habia un objeto en la caja");
                        animacionActual.Append(robot.AgregarObjeto(cInventarioMesaCofre.ObjetosContenidos[0]));
                        cMesaCofre.DejarObjeto();
                        // One pending reward is withdrawn after the object leaves the chest and
                        // before the animation is awaited.
                        cRecompensa.RetirarRecompensaPendiente();
                        yield return animacionActual.WaitForCompletion();
                    }
                    else
                        Debug.Log("No habia objeto en la caja");
                    break;
                default:
                    break;
            }
            
            
        }
        yield return null;
    }
}
