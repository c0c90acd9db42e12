/*
 * Toggles the playing pieces on the game field between opaque and half-transparent. Init picks the
 * knight-specific sprite pair, Click flips the state when the Game allows clicks, and
 * SetFigureTransparent applies the current state to every figure on the field at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTransparent : MonoBehaviour
{
    public Image imageButton;
    public Sprite spriteHorse;
    public Sprite spriteHorseTr;
    public Sprite spriteZebra;
    public Sprite spriteZebraTr;
    public Sprite spriteUnicorn;
    public Sprite spriteUnicornTr;

    public Game game;

    private Sprite spriteNormal;
    private Sprite spriteTransparent;
    private bool isTransparent;

    public void Init(KnightType type)
    {
        switch (type)
        {
            case KnightType.horse:
                spriteNormal = spriteHorse;
                spriteTransparent = spriteHorseTr;
                break;
            case KnightType.zebra:
                spriteNormal = spriteZebra;
                spriteTransparent = spriteZebraTr;
                break;
            case KnightType.unicorn:
                spriteNormal = spriteUnicorn;
                spriteTransparent = spriteUnicornTr;
                break;
        }

        // The icon runs opposite to the state: while figures are opaque the button shows the
        // transparent sprite, and after toggling it shows the normal one.
        imageButton.sprite = spriteTransparent;
        isTransparent = false;
    }

    public void Click()
    {
        // Set on Game before the isClickAllowed check, so the press is flagged even when nothing
        // toggles.
        game.isButtonPressed = true;

        if (game.isClickAllowed)
        {
            game.gameSound.PlaySound(game.gameSound.audioClick);
            isTransparent = !isTransparent;
            imageButton.sprite = isTransparent ? spriteNormal : spriteTransparent;
            SetFigureTransparent();
        }
    }

    public void SetFigureTransparent()
    {
        // Null cells and empty cells are skipped. Figures get alpha 0.5 on both sprite and shadow
        // when transparent, and alpha 1 otherwise.
        for (int x = 0; x < game.level.field.GetLength(0); x++)
        {
            for (int y = 0; y < game.level.field.GetLength(1); y++)
            {
                if (game.level.field[x, y] != null && game.level.field[x, y].figure != null)
                {
                    game.level.field[x, y].figure.spriteRenderer.color = isTransparent ? new Color(1, 1, 1, 0.5f) : new Color(1,1,1,1);
                    game.level.field[x, y].figure.shadow.color = isTransparent ? new Color(1, 1, 1, 0.5f) : new Color(1, 1, 1, 1);                    
                }
            }
        }
    }
}
