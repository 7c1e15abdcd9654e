using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Muestra las recompensas del objetivo cumplido y guarda las que faltan entregar; la palanca las
/// pone en un cofre y al tomarlas se descuentan.
/// </summary>
public class ControladorRecompensa : MonoBehaviour
{
    public GameObject panelRecompensas;
    // Objetivo que se acaba de cumplir, de donde salen las recompensas
    public Objetivo objetivoActual;
    public ControladorEntrega controladorEntrega;
    // Recompensas que faltan entregar, la primera es la que sale con la palanca
    public List<Objetivo.Recompensa> lRecompensasPendientes = new List<Objetivo.Recompensa>();

    /// <summary>
    /// Pone en el panel una fila por recompensa, con la imagen de su material y una marca por
    /// unidad (la misma fila que usan los objetivos).
    /// </summary>
    public void AsignarInfoRecompensa(List<Objetivo.Recompensa> lRecompensas)
    {
        // Se quitan las filas anteriores; se sacan del panel porque Destroy es al final del frame
        foreach (ControladorObjetivo filaAnterior in panelRecompensas.GetComponentsInChildren<ControladorObjetivo>())
        {
            filaAnterior.transform.SetParent(transform);
            Destroy(filaAnterior.gameObject);
        }
        foreach (Objetivo.Recompensa recompensa in lRecompensas)
        {
            ControladorObjetivo fila = Instantiate(controladorEntrega.preObjetivo, panelRecompensas.transform).GetComponent<ControladorObjetivo>();
            fila.materialesObjetos = recompensa.material;
            fila.imageMaterial.sprite = recompensa.material.materialSprite;
            fila.iMaxObj = recompensa.cantidadDada;
            fila.AgregarImagenesMat();
        }
    }

    // Se guarda una copia, asi descontar no cambia el asset del objetivo
    public void OrganizarRecompensasPendientes(Objetivo.Recompensa recompensa)
    {
        Objetivo.Recompensa copia = new Objetivo.Recompensa();
        copia.material = recompensa.material;
        copia.cantidadDada = recompensa.cantidadDada;
        lRecompensasPendientes.Add(copia);
    }

    // Se tomo una recompensa de un cofre: se descuenta una de la primera y se quita si no queda
    public void RetirarRecompensaPendiente()
    {
        if (lRecompensasPendientes.Count == 0) return;
        lRecompensasPendientes[0].cantidadDada--;
        if (lRecompensasPendientes[0].cantidadDada <= 0)
        {
            lRecompensasPendientes.RemoveAt(0);
        }
    }
}
