/*
 * A tile that wears out under the knight: each step onto it moves it from normal to passed to
 * prebroken, and stepping off a prebroken tile breaks it for good. The State setter is the one
 * place that swaps sprites and, on breaking, clears spikes and darkens the tile, so transitions
 * should go through State rather than the field.
 */
using System.Collections;
using UnityEngine;

public class BreakableGround : Ground
{
    public Sprite normalSprite;
    public Sprite passedSprite;
    public Sprite brokenSprite;

    private GroundState state;

    public GroundState State
    {
        get
        {
            return state;
        }
        set
        {
            switch (value)
            {
                case GroundState.normal:
                    spriteRenderer.sprite = normalSprite;
                    break;

                case GroundState.passed:
                    spriteRenderer.sprite = passedSprite;
                    break;

                case GroundState.prebroken:
                    spriteRenderer.sprite = brokenSprite;
                    break;

                // Breaking hides and removes any spike and little spike, so none is left on the
                // broken tile.
                case GroundState.broken:
                    if (spike != null)
                    {
                        spike.gameObject.SetActive(false);
                        RemoveObject(spike);
                    }

                    if (spikeLittle != null)
                    {
                        spikeLittle.gameObject.SetActive(false);
                        RemoveObject(spikeLittle);
                    }

                    StartCoroutine(Darken());
                    spriteRenderer.sprite = brokenSprite;

                    // StepOff skips the base version when the tile breaks, so the sink from StepOn
                    // is undone here instead.
                    if (transform.localPosition.y < 0)
                    {
                        transform.Translate(new Vector3(0, 0.1f));
                    }
                    break;
            }
            state = value;
        }
    }

    public override void Awake()
    {
        base.Awake();
        type = GroundType.breakable;
        State = GroundState.normal;
    }

    public override bool IsDefect()
    {
        bool result = base.IsDefect();

        // Any state past normal counts as a defect, even with no spike present.
        if (state != GroundState.normal)
        {
            result = true;
        }

        return result;
    }

    public override bool IsBarrier()
    {
        bool result = false;
        // Only a broken tile blocks; passed and prebroken tiles can still be entered.
        if (state == GroundState.broken) result = true;

        return result;
    }

    public override void StepOn()
    {
        base.StepOn();

        switch (state)
        {
            case GroundState.normal:
                State = GroundState.passed;
                break;
            case GroundState.passed:
                State = GroundState.prebroken;
                break;
        }
    }

    public override void StepOff()
    {
        // From normal or passed the base behaviour runs (arming spikes, raising the tile); from
        // prebroken the tile breaks and reports one destroyed ground; a broken tile does nothing.
        switch (state)
        {
            case GroundState.normal:
            case GroundState.passed:
                base.StepOff();
                break;
            case GroundState.prebroken:
                State = GroundState.broken;
                GameData.Slot.EventOccur(GameEventType.destroyGround, 1);
                break;
        }
    }

    public override void SetNormal()
    {
        base.SetNormal();
        State = GroundState.normal;
    }

    private IEnumerator Darken()
    {
        // Fades to grey by lowering all three channels together by 0.04 every 0.05 seconds until
        // red reaches 0.6; from white that is about ten steps, roughly half a second.
        float rColor = spriteRenderer.color.r;

        while (rColor > 0.6f)
        {
            rColor -= 0.04f;
            spriteRenderer.color = new Color(rColor, rColor, rColor);
            yield return new WaitForSeconds(0.05f);
        }
    }
}
