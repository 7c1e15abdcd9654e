/*
 * A turn runner that, like ControladorTurnos, lets IniciarMovimiento start one coroutine at a time
 * and walks objsMover in order. For each robot it turns the arrow on and reads a list of step
 * names, matching each name against fixed strings. A match starts the move, rotate, create or if
 * coroutine of ControladorMovimiento and waits for it to finish. Each robot then has its recipes
 * cleared, its energy refilled and its arrow hidden. Afterwards every lever's chests are emptied
 * and the energy display is set to zero.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ControladorTurnos1 : MonoBehaviour
{
    public int iNumero;
    public ButtonManager buttonManager;
    public PoolBotones pool;
    public Recetas receta;
    public ControladorMovimiento controladorMovimiento;
    public List<ControladorObjetos> objsMover;
    public MaquinaEstado maquinaEstado;
    public List<ControladorPalanca> controladorPalancas;
    public List<CondicionBase> condicionBases;
    public int indCondiciones;
    public Coroutine iniciarCoroutine;
    // Start is called before the first frame update
    void Start()
    {
        pool = FindAnyObjectByType<PoolBotones>();

        FindAnyObjectByType<ControladorEntrega>().AsignarObjetivos();
    }

    public IEnumerator IniciarMovimientoCorrutina()
    {
        // Unlike ControladorTurnos, this neither disables the movement buttons here nor re-enables
        // them at the end.
        controladorMovimiento.cr?.gFlecha.SetActive(false);

        // Sin objetos que mover el turno termina aqui; espera un cuadro para que IniciarMovimiento
        // ya tenga guardada esta corrutina cuando se limpia
        if (objsMover.Count <= 0)
        {
            yield return null;
            iniciarCoroutine = null;
            yield break;
        }
        ControladorRobots cr = objsMover[0].GetComponent<ControladorRobots>();
        buttonManager = cr.buttonManager;
        if (buttonManager.aAccionesSelec.Count <= 0)
        {
            yield return null;
        }

        print("Se inicio el turno");

        int j = 0;
        while (j < objsMover.Count)
        {
            cr = objsMover[j].GetComponent<ControladorRobots>();

            cr.gFlecha.SetActive(true);
            buttonManager = cr.buttonManager;
            List<string> listaDirecciones = new List<string>();
            
            // Each step's coroutine ends before the next name is read, and a frame passes after
            // every step, including names that match nothing.
            for (int i = 0; i < listaDirecciones.Count; i++)
            {
                string direccion = listaDirecciones[i];
                if (direccion == "Abajo")
                {
                    yield return StartCoroutine(controladorMovimiento.MoverPersonajeCorrutina(ControladorMovimiento.DireccionMovimiento.Abajo, objsMover[j]));
                }
                else if (direccion == "Arriba")
                {
                    yield return StartCoroutine(controladorMovimiento.MoverPersonajeCorrutina(ControladorMovimiento.DireccionMovimiento.Arriba, objsMover[j]));
                }
                else if (direccion == "Derecha")
                {
                    yield return StartCoroutine(controladorMovimiento.MoverPersonajeCorrutina(ControladorMovimiento.DireccionMovimiento.Derecha, objsMover[j]));
                }
                else if (direccion == "Izquierda")
                {
                    yield return StartCoroutine(controladorMovimiento.MoverPersonajeCorrutina(ControladorMovimiento.DireccionMovimiento.Izquierda, objsMover[j]));
                }
                else if (direccion == "Rotar Izq")
                {
                    yield return StartCoroutine(controladorMovimiento.RotarPersonajeCorrutina(objsMover[j], ControladorMovimiento.DireccionMovimiento.RotIzq));
                }
                else if (direccion == "Rotar Der")
                {
                    yield return StartCoroutine(controladorMovimiento.RotarPersonajeCorrutina(objsMover[j], ControladorMovimiento.DireccionMovimiento.RotDer));
                    print("RotarDer");
                }
                else if (direccion == "Interactuar")
                {
                    print("Interactuar");
                }
                else if (direccion == "Dejar")
                {
                    print("Dejar");
                }
                else if (direccion == "Tomar")
                {
                    print("Dejar");
                }
                else if (direccion == "Crear")
                {
                    // The recipe comes from lRecetasCrear at the same index as the step, so both
                    // lists must stay aligned: a "Crear" at position 3 uses lRecetasCrear[3].
                    yield return StartCoroutine(controladorMovimiento.CrearObjetoCorrutina(objsMover[j], ControladorMovimiento.Instruccion.Crear, cr.lRecetasCrear[i]));
                    print("Crear");
                }
                else if (direccion == "Si")
                {
                    // "Si" passes Instruccion.Crear and the shared receta field instead of a
                    // recipe tied to the step.
                    yield return StartCoroutine(controladorMovimiento.CondicionalIFCorrutina(objsMover[j], ControladorMovimiento.Instruccion.Crear, receta));
                    print("Si");
                }
                yield return null;
            }
            cr.lRecetasCrear.Clear();
            cr.iCantEnergia = cr.soRobot.attack;
            cr.gFlecha.SetActive(false);
            yield return null;
            j++;
        }

        //Liberar el contenido de los cofres
        for (int i2 = 0; i2 < controladorPalancas.Count; i2++)
        {
            for (int j2 = 0; j2 < controladorPalancas[i2].cofres.Count; j2++)
            {
                ControladorInventario controladorInventario = controladorPalancas[i2].cofres[j2].GetComponent<ControladorInventario>();
                ControladorMesas controladorMesas = controladorPalancas[i2].cofres[j2].GetComponent<ControladorMesas>();
                // The result of VaciarInventario is not awaited, so the coroutine moves on without
                // waiting for any emptying animation.
                controladorInventario.VaciarInventario(controladorMesas);
            }
        }
        controladorMovimiento.ActualizarEnergiaInfoPantalla(0);
        yield return null;
        // Clearing the handle lets IniciarMovimiento start the next turn.
        iniciarCoroutine = null;

    }
    public void IniciarMovimiento()
    {
        // Como en ControladorTurnos, no empieza otro turno mientras uno sigue corriendo
        if (iniciarCoroutine == null)
        {
            iniciarCoroutine = StartCoroutine(IniciarMovimientoCorrutina());
        }
    }
    public enum Acciones
    {
        Abajo,
        Derecha,
        Izquierda,
        RotarIzq,
        RotarDer,
        Interactuar,
        Dejar,
        Tomar,
        Crear,
        Si,
    }
}
