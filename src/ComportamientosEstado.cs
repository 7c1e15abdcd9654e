/*
 * Defines the robot's state names, the contract for each state's hooks, and two action contracts
 * that return IEnumerator so an action can run over several frames as a Unity coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum EstadoRobot { Idle, Mover, Interactuar, CrearObjeto, Rotar }
/// <summary>
/// Each hook receives the MaquinaEstado it is acting on.
/// </summary>
public interface IEstado { void EntrarEstado(MaquinaEstado robot); void ActualizarEstado(MaquinaEstado robot); void SalirEstado(MaquinaEstado robot); }
public interface IInteractuarConMaterial { IEnumerator Ejecutar(ControladorRobots robot, ControladorCasilla casilla, Recetas receta); }
public interface IAccionTipoObjeto { IEnumerator Ejecutar(ControladorObjetos objeto, ControladorRobots robot, ControladorCasilla casillaActual, ControladorCasilla casillaDestino); }
