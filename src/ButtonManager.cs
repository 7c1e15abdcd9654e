/*
 * Component that, at Start, finds the movement controller, the button pool and the panel named
 * PanelContentDerAcc, and stores them in its public fields.
 */
using System.Collections.Generic;
using UnityEngine;
public class ButtonManager : MonoBehaviour
{
    public Transform contentPanel;
    public ControladorMovimiento controladorMovimiento;
    public PoolBotones poolBotones;
    public List<AccionBase> aAccionesSelec;

    public GameObject buttonPrefab;
    void Start()
    {
        controladorMovimiento = FindAnyObjectByType<ControladorMovimiento>();
        // GameObject.Find returns null if no active object has this name, and reading .transform
        // would then throw.
        contentPanel = GameObject.Find("PanelContentDerAcc").transform;
        poolBotones = FindAnyObjectByType<PoolBotones>();

    }
}
