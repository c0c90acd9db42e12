/*
 * Base for pieces that hop between tiles: Motion starts the Move coroutine, which squashes the
 * sprite, lifts it, glides it above every tile to the target, lowers it and then calls
 * GroundObjectInteract. Subclasses hook in through StartMove before the glide and through
 * GroundObjectInteract or EndMove after landing. The default ending re-adds the piece to the
 * target tile and ends the enemy attack in the level's game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Figure : GroundObject
{
    public Ground ground;
    public GameLevel level;
    public SpriteRenderer shadow;

    public GameSound gameSound;

    private bool isPauseBeforeMove;


    public abstract List<MyPoint> GetPosibleMove();

    public virtual void Motion(Ground targetGround)
    {
        Motion(targetGround, false);
    }

    public void Motion(Ground targetGround, bool isLaugh)
    {
        // Move reads this flag as soon as its coroutine starts, so it must be set before
        // StartCoroutine.
        isPauseBeforeMove = isLaugh;
        if (isLaugh)
        {
            gameSound.PlaySound(gameSound.audioEvilLaugh);
        }
        StartCoroutine(Move(targetGround));
    }

    public IEnumerator Move(Ground targetGround)
    {
        if (isPauseBeforeMove)
        {
            yield return new WaitForSeconds(1);
        }

        // Squash and stretch: height shrinks at 0.5 per second down to 0.9, grows at 1 per second
        // back to 1, then is snapped to exactly one.
        while (transform.localScale.y > 0.9f)
        {
            transform.localScale = new Vector3(1, transform.localScale.y - 0.5f * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        while (transform.localScale.y < 1)
        {
            transform.localScale = new Vector3(1, transform.localScale.y + 1 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        transform.localScale = Vector3.one;

        shadow.gameObject.SetActive(false);
        
        StartMove(targetGround);

        float heigh = 0.7f;

        Vector3 destination = new Vector3(transform.position.x, transform.position.y + heigh);

        float distance = Vector3.Distance(destination, transform.position);
        Vector3 move = destination - transform.position;

        // Each phase moves a fixed multiple of its own total vector per second, so the rise and
        // the drop each take about a tenth of a second and the glide about a seventh, whatever the
        // distance.
        while (distance > 0.00001f)
        {
            if (distance > move.magnitude * 10 * Time.deltaTime)
            {
                transform.Translate(move * 10 * Time.deltaTime);
            }
            else
            {
                transform.Translate(move.normalized * distance);
            }
            distance = Vector3.Distance(destination, transform.position);
            yield return new WaitForEndOfFrame();
        }

        ground.RemoveObject(this);
        // Draws the moving piece above all tiles; an 8 by 8 field gives 7 * 16 + 6 = 118, beyond
        // any x + y based order Ground assigns, and AddGroundObject resets it on landing.
        spriteRenderer.sortingOrder = 7 * (level.field.GetLength(0) + level.field.GetLength(1)) + 6;

        // The target point includes the lift height and this object's offset, matching where
        // SetParent places it once the final drop removes the lift.
        destination = new Vector3(targetGround.transform.position.x, targetGround.transform.position.y + heigh) + offset;
        distance = Vector3.Distance(destination, transform.position);
        move = destination - transform.position;

        while (distance > 0.00001f)
        {
            if (distance > move.magnitude * 7 * Time.deltaTime)
            {
                transform.Translate(move * 7 * Time.deltaTime);
            }
            else
            {
                transform.Translate(move.normalized * distance);
            }
            distance = Vector3.Distance(destination, transform.position);
            yield return new WaitForEndOfFrame();
        }

        destination = new Vector3(transform.position.x, transform.position.y - heigh);
        distance = Vector3.Distance(destination, transform.position);
        move = destination - transform.position;

        while (distance > 0.00001f)
        {
            if (distance > move.magnitude * 10 * Time.deltaTime)
            {
                transform.Translate(move * 10 * Time.deltaTime);
            }
            else
            {
                transform.Translate(move.normalized * distance);
            }
            distance = Vector3.Distance(destination, transform.position);
            yield return new WaitForEndOfFrame();
        }

        shadow.gameObject.SetActive(true);

        GroundObjectInteract(targetGround);
    }

    public virtual void EndMove(Ground targetGround)
    {
        gameSound.PlaySound(gameSound.audioFigureBeat);

        targetGround.AddGroundObject(this);

        // Hands control back to the game through EndEnemyAttack; Knight overrides this ending.
        level.game.EndEnemyAttack();
    }

    public virtual void StartMove(Ground targetGround)
    {
    }

    public virtual void GroundObjectInteract(Ground targetGround)
    {
        EndMove(targetGround);
    }
}
