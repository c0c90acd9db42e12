/*
 * The player's piece: it carries coins and health, switches among normal, queen, wizard and
 * fire-eyes states, and hands move listing and click handling to a KnightBehaviour chosen by that
 * state. Init must run first, since it sets the state and thus the behaviour, the sprite, the
 * skill buttons and starting health from the saved slot. A move runs through Figure's Move
 * coroutine: the old tile is stepped off, the target's figure, coin or spikes are resolved, the
 * target is stepped on, the state returns to normal and the knight's turn ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Knight : Figure
{
    public Sprite horseSprite;
    public Sprite zebraSprite;
    public Sprite unicornSprite;
    public HatAndStripe queen;
    public HatAndStripe wizard;
    public SpriteRenderer fireeyes;

    private KnightState state;
    private KnightBehaviour behaviour;

    public Particle particleCoinDrop;
    public Particle particleHealing;
    public Particle particleChange;
    public Particle particleHeartBreak;
    public Particle particleWizarMage;
    public Particle particleDust;

    public int coins;
    public int health;

    public KnightState State
    {
        get 
        {
            return state;
        }
        set
        {
            // The accessory swap animates only on a real change, but a new behaviour object is
            // created on every assignment.
            if (state != value)
                StartCoroutine(ChangeState(value));

            switch (value)
            {
                case KnightState.queen:
                    behaviour = new QueenKnight();
                    break;

                case KnightState.wizard:
                    behaviour = new WizardKnight();
                    break;

                case KnightState.normal:
                    behaviour = new NormalKnight();
                    break;

                case KnightState.fireeyes:
                    behaviour = new FireEyesKnight();
                    break;
                default:
                    break;
            }
            state = value;
        }
    }
    
    private IEnumerator ChangeState(KnightState changeState)
    {
        // Emits the change burst, then swaps the accessories 0.1 seconds later.
        particleChange.Emit(100);
        yield return new WaitForSeconds(0.1f);
        switch (changeState)
        {
            case KnightState.queen:
                wizard.gameObject.SetActive(false);
                fireeyes.gameObject.SetActive(false);
                queen.gameObject.SetActive(true);
                break;

            case KnightState.wizard:
                queen.gameObject.SetActive(false);
                fireeyes.gameObject.SetActive(false);
                wizard.gameObject.SetActive(true);
                break;

            case KnightState.normal:
                queen.gameObject.SetActive(false);
                wizard.gameObject.SetActive(false);
                fireeyes.gameObject.SetActive(false);
                break;

            case KnightState.fireeyes:
                queen.gameObject.SetActive(false);
                wizard.gameObject.SetActive(false);
                fireeyes.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void Init()
    {
        State = KnightState.normal;
        switch (GameData.Slot.knightType)
        {
            case KnightType.horse:
                spriteRenderer.sprite = horseSprite;
                level.game.buttonGlasses.gameObject.SetActive(false);
                level.game.buttonFireEyes.gameObject.SetActive(false);
                break;

            case KnightType.zebra:
                spriteRenderer.sprite = zebraSprite;
                level.game.buttonGlasses.gameObject.SetActive(true);
                level.game.buttonFireEyes.gameObject.SetActive(false);
                break;

            case KnightType.unicorn:
                spriteRenderer.sprite = unicornSprite;
                level.game.buttonGlasses.gameObject.SetActive(true);
                level.game.buttonFireEyes.gameObject.SetActive(true);
                level.game.buttonFireEyes.IsActive = true;
                break;
            default:
                break;
        }
        level.game.buttonTransparent.Init(GameData.Slot.knightType);

        // These two tutorial levels fix health at 3 instead of the knight type's value; Healing
        // and the heart-break event check the same names.
        if (GameData.Level.name == "nTutorialBonus" || GameData.Level.name == "nTutorial5B")
        {
            health = 3;
        }
        else
        {
            health = GameData.Slot.knightData[GameData.Slot.knightType].health;
        }

        if (GameData.Slot.knightData[GameData.Slot.knightType].coinSave == 0)
        {
            level.game.panelShield.SetActive(false);
        }
        else
        {
            level.game.panelShield.SetActive(true);

            // Shows the first coinSave shields and hides the rest: with coinSave 2 and three
            // shields, shields 0 and 1 show and shield 2 is hidden.
            for (int i = 0; i < level.game.shields.Length; i++)
            {
                if (i + 1 <= GameData.Slot.knightData[GameData.Slot.knightType].coinSave)
                {
                    level.game.shields[i].gameObject.SetActive(true);
                }
                else
                {
                    level.game.shields[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void Action(Ground clickGround)
    {
        behaviour.Action(this, clickGround);
    }

    /// <summary>
    /// Skips the laugh of Figure's two-argument Motion; a pause before moving happens only if that
    /// overload set isPauseBeforeMove earlier.
    /// </summary>
    public override void Motion(Ground clickGround)
    {
        StartCoroutine(Move(clickGround));
    }

    public override void StartMove(Ground clickGround)
    {
        // Leaving the old tile arms its spikes or breaks a prebroken tile before the knight lands
        // elsewhere.
        ground.StepOff();
    }

    public override void EndMove(Ground clickGround)
    {
        // Landing sinks the target tile and moves a breakable one a step toward breaking.
        clickGround.StepOn();

        clickGround.AddGroundObject(this);
        particleDust.Emit(20);

        // Any special state lasts for a single move.
        if (State != KnightState.normal)
        {
            State = KnightState.normal;
        }

        GameData.Slot.EventOccur(GameEventType.step, 1);

        level.game.EndKnightTurn();
    }

    public override void GroundObjectInteract(Ground clickGround)
    {
        // Only one kind of content is resolved: a figure is captured first, otherwise a coin is
        // collected, and spikes matter only on a tile with neither.
        if (clickGround.figure != null)
        {
            gameSound.PlaySound(gameSound.audioFigureBeat);

            clickGround.figure.gameObject.SetActive(false);
            clickGround.RemoveObject(clickGround.figure);

            GameData.Slot.EventOccur(GameEventType.figureKill, 1);
        }
        else if (clickGround.coin != null)
        {
            coins += clickGround.coin.Count;
            clickGround.coin.Take();
            clickGround.RemoveObject(clickGround.coin);

            level.game.panelCoin.UpdateCoin(coins);
        }
        else
        {
            if (clickGround.spike != null && clickGround.spike.IsActive)
            {
                // Damage is capped at remaining health: health 2 on a spike with count 3 loses 2,
                // so health stops at zero.
                int dHealth = health < clickGround.spike.count ? health : clickGround.spike.count;
                health -= dHealth;

                particleHeartBreak.Emit(dHealth);

                level.game.panelHeart.UpdateHearts(health);

                if (GameData.Level.name != "nTutorialBonus" && GameData.Level.name != "nTutorial5B")
                {
                    GameData.Slot.EventOccur(GameEventType.heartBreak, dHealth);
                }
            }

            if (clickGround.spikeLittle != null && clickGround.spikeLittle.IsActive)
            {
                // Coins lost are the little spike's count minus the type's coinSave, capped at
                // coins held: count 3, coinSave 1 and 5 coins loses 2; with 1 coin it loses 1;
                // once coinSave reaches count nothing is lost.
                int dCoins = coins < clickGround.spikeLittle.count - GameData.Slot.knightData[GameData.Slot.knightType].coinSave ? coins : clickGround.spikeLittle.count - GameData.Slot.knightData[GameData.Slot.knightType].coinSave;
                if (dCoins > 0)
                {
                    coins -= dCoins;

                    particleCoinDrop.Emit(dCoins);

                    level.game.panelCoin.UpdateCoin(coins);
                    GameData.Slot.EventOccur(GameEventType.coinDrop, dCoins);
                }
            }
        }

        EndMove(clickGround);
    }

    public void Healing()
    {
        // Adds one heart only below the type's maximum, or below 3 in the two tutorial levels, and
        // uses up a bottle only when it heals.
        if (health < GameData.Slot.knightData[GameData.Slot.knightType].health || (health < 3 && (GameData.Level.name == "nTutorialBonus" || GameData.Level.name == "nTutorial5B")))
        {
            health += 1;
            level.game.panelHeart.UpdateHearts(health);
            level.game.BonusUse(ItemType.bottle);

            particleHealing.Emit(20);
        }
    }

    public void WizardMagic(Ground clickGround)
    {
        StartCoroutine(ChangeGround(clickGround));
    }

    /// <summary>
    /// Collects a coin without moving, so clickGround must hold one; then the state returns to
    /// normal and the turn ends.
    /// </summary>
    public void FireEyesCoinTake(Ground clickGround)
    {
        coins += clickGround.coin.Count;
        clickGround.coin.Take();
        clickGround.RemoveObject(clickGround.coin);

        level.game.panelCoin.UpdateCoin(coins);
        State = KnightState.normal;
        level.game.EndKnightTurn();
    }

    public IEnumerator ChangeGround(Ground clickGround)
    {
        particleWizarMage.gameObject.transform.position = clickGround.transform.position;
        // Places the wizard effect on the clicked tile, three layers above it.
        particleWizarMage.particleRenderer.sortingOrder = clickGround.spriteRenderer.sortingOrder + 3;

        particleWizarMage.Emit(20);

        yield return new WaitForEndOfFrame();

        // After one frame the tile is restored: spikes removed, tint reset and a breakable tile
        // set back to normal.
        clickGround.SetNormal();

        State = KnightState.normal;
        level.game.EndKnightTurn();
    }

    public override List<MyPoint> GetPosibleMove()
    {
        // Depends on behaviour, which stays null until State has been assigned.
        return behaviour.GetPosibleMove(ground, level);
    }
}

/// <summary>
/// Strategy for one knight state; the State setter installs a new instance of the matching
/// subclass.
/// </summary>
public abstract class KnightBehaviour
{
    public abstract List<MyPoint> GetPosibleMove(Ground ground, GameLevel level);
    public abstract void Action(Knight knight, Ground clickGround);
}
