/*
 * A board tile that holds at most one object of each kind (move marker, coin, spike, little spike,
 * figure), keeps their draw order consistent with its grid position, and reacts when a piece steps
 * on or off it. AddGroundObject and RemoveObject fill and clear these slots by runtime type.
 * StepOn sinks the tile, and StepOff arms its spikes and raises it back. Subclasses set type in
 * Awake and may override defect, barrier and step behaviour.
 */
using UnityEngine;

public abstract class Ground : MonoBehaviour
{
    public PosibleMove posibleMove;
    public Coin coin;
    public SpikeLittle spikeLittle;
    public Spike spike;
    public Figure figure;

    public int x;
    public int y;
    public SpriteRenderer spriteRenderer;

    public AudioSource audioSource;

    protected GroundType type;
    private bool isBlack;

    public GroundType Type
    {
        get
        {
            return type;
        }
    }

    public bool IsBlack
    {
        get
        {
            return isBlack;
        }
        set
        {
            // Black tiles are tinted 80 percent grey; the field keeps the choice so SetNormal can
            // reapply it after other tints.
            spriteRenderer.color = value ? new Color(0.8f, 0.8f, 0.8f) : new Color(1f, 1f, 1f);
            isBlack = value;
        }
    }

    public virtual void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Sorting orders grow with x + y, so tiles further along draw over nearer ones, and each kind
    /// has a fixed layer: marker +1, coin and spikes +2, figure shadow +3, figure +4, knight extras
    /// +5, knight particles +6. A figure at (2, 3) gets shadow 8 and figure 9. A null argument is
    /// ignored, any other type is only reparented, and an occupied slot is overwritten without
    /// touching the old object.
    /// </summary>
    public void AddGroundObject(GroundObject groundObject)
    {
        if (groundObject != null)
        {
            if (groundObject is PosibleMove)
            {
                posibleMove = (PosibleMove)groundObject;
                posibleMove.spriteRenderer.sortingOrder = x + y + 1;
            }
            else if (groundObject is Coin)
            {
                coin = (Coin)groundObject;
                coin.spriteRenderer.sortingOrder = x + y + 2;
            }
            else if (groundObject is Spike)
            {
                spike = (Spike)groundObject;
                spike.spriteRenderer.sortingOrder = x + y + 2;
            }
            else if (groundObject is SpikeLittle)
            {
                spikeLittle = (SpikeLittle)groundObject;
                spikeLittle.spriteRenderer.sortingOrder = x + y + 2;
            }
            else if (groundObject is Figure)
            {
                figure = (Figure)groundObject;
                // This back-reference is how a piece learns its new tile after moving.
                figure.ground = this;
                figure.spriteRenderer.sortingOrder = x + y + 4;
                figure.shadow.sortingOrder = x + y + 3;
                if (figure is Knight )
                {
                    Knight knight = (Knight)figure;
                    knight.queen.spriteRendererHat.sortingOrder = x + y + 5;
                    knight.queen.spriteRendererStripe.sortingOrder = x + y + 5;
                    knight.wizard.spriteRendererHat.sortingOrder = x + y + 5;
                    knight.wizard.spriteRendererStripe.sortingOrder = x + y + 5;
                    knight.fireeyes.sortingOrder = x + y + 5;
                    knight.particleCoinDrop.particleRenderer.sortingOrder = x + y + 6;
                    knight.particleHealing.particleRenderer.sortingOrder = x + y + 6;
                    knight.particleChange.particleRenderer.sortingOrder = x + y + 6;
                    knight.particleHeartBreak.particleRenderer.sortingOrder = x + y + 6;
                    knight.particleDust.particleRenderer.sortingOrder = x + y + 6;
                }
            }
            groundObject.SetParent(transform);
        }
    }

    public virtual bool IsDefect()
    {
        bool result = false;
        // A tile is defective only while a spike or little spike on it is active.
        if ((spike != null && spike.IsActive) || (spikeLittle != null && spikeLittle.IsActive)) result = true;

        return result;
    }

    public virtual bool IsBarrier()
    {
        return false;
    }

    public void SetParent(Transform parent)
    {
        transform.parent = parent;
        transform.Translate(parent.position);
    }

    /// <summary>
    /// Clears the slot matching the object's type and detaches the object from the tile; it is not
    /// hidden, so callers deactivate it themselves when needed.
    /// </summary>
    public void RemoveObject(GroundObject groundObject)
    {
        if (groundObject is PosibleMove)
        {
            posibleMove = null;
        }
        else if (groundObject is Coin)
        {
            coin = null;
        }
        else if (groundObject is Spike)
        {
            spike = null;
        }
        else if (groundObject is SpikeLittle)
        {
            spikeLittle = null;
        }
        else if (groundObject is Figure)
        {
            figure = null;
        }
        groundObject.transform.parent = null;
    }

    public virtual void StepOn()
    {
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }

        // Sinks the tile by 0.1; StepOff raises it back only while its local y is below zero.
        transform.Translate(new Vector3(0, -0.1f));
    }

    public virtual void StepOff()
    {
        // Leaving a tile arms its spikes, which makes them visible and starts their show
        // animation.
        if (spike != null)
        {
            spike.IsActive = true;
        }

        if (spikeLittle != null)
        {
            spikeLittle.IsActive = true;
        }

        if (transform.localPosition.y < 0)
        {
            transform.Translate(new Vector3(0, 0.1f));
        }
    }

    public virtual void SetNormal()
    {
        // Reassigning IsBlack reapplies the grey or white tint, wiping other colour changes such
        // as a darkened broken tile.
        IsBlack = isBlack;
        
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
    }
}
