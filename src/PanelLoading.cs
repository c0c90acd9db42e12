/*
 * Loading overlay published through the static Instance, which Init assigns before hiding the
 * panel so that scene changes elsewhere can show it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLoading : MonoBehaviour
{
    public Text textLoading;

    public static PanelLoading Instance { get; set; }

    public void Init()
    {
        Instance = this;
        gameObject.SetActive(false);
        textLoading.text = Localisation.GetText("Loading");
    }
}
