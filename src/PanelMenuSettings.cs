/*
 * Main menu settings panel that plays a click sound before each inherited button's handling. It
 * shows the menu's dark backdrop together with the panel and hides it once the slide down ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMenuSettings : PanelSettings
{
    public MenuLevel menuLevel;

    public override void Show()
    {
        base.Show();
        menuLevel.darkPanel.SetActive(true);
    }

    public override void EndMoveDown()
    {
        base.EndMoveDown();
        // The backdrop goes off only after the base handling at the end of the slide, so it stays
        // visible while the panel moves.
        menuLevel.darkPanel.SetActive(false);
    }

    public override void ButtonMusic_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        base.ButtonMusic_Click();
    }

    public override void ButtonSound_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        base.ButtonSound_Click();
    }

    public override void ButtonClose_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        base.ButtonClose_Click();
    }
}
