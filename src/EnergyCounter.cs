/*
 * Shows the Energy value as text and as a fill bar on each change event; int.MaxValue is shown as
 * an infinity sign, and either UI element may be left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyCounter : MonoBehaviour {

    public Text text;
    public Image progress;

	private void Awake ()
    {
        Energy.onValueChanged.AddListener(OnValueChanged);
	}

    private void OnValueChanged()
    {
        if (text != null)
        {
            text.text = Energy.Value == int.MaxValue ? "\u221E" : Energy.Value.ToString();
        }
        if (progress != null)
        {
            progress.fillAmount = Energy.ValuePercent;
        }
    }
}
