/*
 * Fills a TextMeshPro dropdown with the names in options at Start and, when the selection changes,
 * looks up the matching entry by index.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
[System.Serializable]
public class TMPDropdownOption
{
    public string optionName;
    public Materiales.Objetos associatedScript;
}

public class OpcionesDropdown : MonoBehaviour
{
    public TMP_Dropdown tmpDropdown;
    public List<TMPDropdownOption> options = new List<TMPDropdownOption>();

    void Start()
    {
        PopulateTMPDropdown();
        // The listener ignores the int it is passed and reads tmpDropdown.value instead.
        tmpDropdown.onValueChanged.AddListener(c => TMPDropdownValueChanged(tmpDropdown));
        
    }

    private void PopulateTMPDropdown()
    {
        List<TMP_Dropdown.OptionData> listaOpciones = new();

        foreach (var option in options)
        {
            TMP_Dropdown.OptionData optionData = new TMP_Dropdown.OptionData(option.optionName);
            listaOpciones.Add(optionData);
        }

        tmpDropdown.ClearOptions();
        tmpDropdown.AddOptions(listaOpciones);

    }

    private void TMPDropdownValueChanged(TMP_Dropdown change)
    {
        int selectedIndex = change.value;
        // Options are added in list order, so the dropdown index equals the list index.
        var selectedOption = options[selectedIndex];
        _ = selectedOption.associatedScript;
    }
}
