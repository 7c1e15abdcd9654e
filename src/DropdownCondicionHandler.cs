/*
 * Fills a TMP dropdown with the member names of any enum type behind a placeholder first entry.
 * When a real option is picked, the matching enum value goes to the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class DropdownCondicionHandler : MonoBehaviour
{
    public TMP_Dropdown dropdown;
    public void Inicializar(Type tipoEnum, Action<object> callback)
    {
        List<string> opciones = Enum.GetNames(tipoEnum).ToList();
        opciones.Insert(0, "Selecciona una condicion"); 

        dropdown.ClearOptions();
        dropdown.AddOptions(opciones);

        // Clearing listeners first means a repeated Inicializar replaces the old callback instead
        // of adding to it.
        dropdown.onValueChanged.RemoveAllListeners();
        dropdown.onValueChanged.AddListener((indice) =>
        {
            if (indice <= 0)
            {
                return;
            }
            // GetNames and GetValues list the members in the same order, so option n maps to value
            // n-1; choosing the placeholder at 0 calls nothing.
            var valor = Enum.GetValues(tipoEnum).GetValue(indice - 1);
            callback?.Invoke(valor);
        });
    }
    
}
