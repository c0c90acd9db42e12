/*
 * Shows the free-coins panel and keeps an internet-connection flag current while the panel is
 * active. Show starts a ping, slides the panel up over a dark overlay and hides any old reward
 * popup. Update restarts the ping after each reply or after a 2-second timeout.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelFreeCoins : PanelMoveable
{
    public MenuLevel menuLevel;
    public Text textTitle;
    public PanelFreeCoinReward panelFreeCoinReward;
    public PanelShop panelShop;

    /// <summary>
    /// True only after a completed ping with a non-negative time; it is reset to false on failure
    /// or timeout.
    /// </summary>
    public bool isInternetConnection;

    /// <summary>
    /// Null until Show first runs, so Update does nothing before then.
    /// </summary>
    private Ping ping;
    private float pingStartTime;

    public void Show()
    {
        ping = new Ping("8.8.8.8");
        pingStartTime = Time.time;
        textTitle.text = Localisation.GetText("FreeCoins");
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(MoveUp());
        menuLevel.darkPanel.SetActive(true);
        panelFreeCoinReward.gameObject.SetActive(false);
    }

    public override void EndMoveDown()
    {
        base.EndMoveDown();
        menuLevel.darkPanel.SetActive(false);
    }

    public void ButtonClose_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        StopAllCoroutines();
        StartCoroutine(MoveDown());
    }

    public void Update()
    {
        if (ping != null)
        {
            if (ping.isDone)
            {
                // A negative time counts as no reply.
                if (ping.time >= 0)
                {
                    isInternetConnection = true;
                }
                else
                {
                    isInternetConnection = false;
                }
                ping = new Ping("8.8.8.8");
                pingStartTime = Time.time;
            }
            else if (Time.time - pingStartTime > 2.0f)
            {
                isInternetConnection = false;
                ping = new Ping("8.8.8.8");
                pingStartTime = Time.time;
            }
        }
    }
}
