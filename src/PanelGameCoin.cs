/*
 * Shows the coin count as plain text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameCoin : MonoBehaviour
{
    public Text textCoin;
   
    public void UpdateCoin(int coinCount)
    {
        textCoin.text = coinCount.ToString();
    }
}
