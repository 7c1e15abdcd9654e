using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel con los botones Si y No que deciden a donde van los clics de la paleta mientras se edita
/// un if o un ciclo.
/// </summary>
public class ControladorPanelCondicionalDerecho : MonoBehaviour
{
    // Tiene como hijos el boton Si (el primero) y el boton No (el segundo)
    public GameObject panelBotones;
    public AccionCondicional accionCondicional;
    public AccionCiclo accionCiclo;

    /// <summary>
    /// Prende el panel y le asigna a sus botones la lista que eligen: Si a la lista Si (en un ciclo
    /// su cuerpo), No a la lista No (en un ciclo se vuelve al programa principal).
    /// </summary>
    public void ActivarBotones()
    {
        panelBotones.SetActive(true);
        Button[] botones = panelBotones.GetComponentsInChildren<Button>();
        botones[0].onClick.RemoveAllListeners();
        botones[0].onClick.AddListener(() => ElegirLista(true));
        botones[1].onClick.RemoveAllListeners();
        botones[1].onClick.AddListener(() => ElegirLista(false));
    }

    // Cambia a donde agregan los botones de la paleta y muestra la energia de esa lista
    private void ElegirLista(bool bSi)
    {
        ControladorAccionesPanelIzq cAcciones = FindAnyObjectByType<ControladorAccionesPanelIzq>();
        ControladorMovimiento cMovimiento = cAcciones.controladorMovimiento;
        ControladorRobots cr = cMovimiento.cr;
        cAcciones.bAgregarSiNo = bSi;
        cr.bDondeAgregarSiNo = bSi;
        if (accionCondicional != null)
        {
            cAcciones.AsignarFuncionClicBotonesIzqCondicional(accionCondicional, cr);
            BloqueAcciones bloque = bSi ? accionCondicional.accionesSi : accionCondicional.accionesNo;
            cMovimiento.ActualizarEnergiaInfoPantalla(bloque.iCantEnergiaRestante);
        }
        else if (accionCiclo != null)
        {
            cAcciones.AsignarFuncionClicBotonesIzqCiclo(accionCiclo, cr);
            // Con No se sigue en el programa principal, con la energia del robot
            cMovimiento.ActualizarEnergiaInfoPantalla(bSi ? accionCiclo.accionesSi.iCantEnergiaRestante : cr.iCantEnergia);
        }
    }
}
