/*
 * Base for panels that slide vertically. MoveUp starts just below the screen and rises at speed
 * pixels per second to destinationY, while MoveDown sinks until the panel is fully below; each
 * calls its End hook when finished. Init has to run first because it caches the RectTransform both
 * slides use. Subclasses stop running coroutines before starting a new slide.
 */
using System.Collections;
using UnityEngine;

public abstract class PanelMoveable : MonoBehaviour
{
    public int speed = 1000;

    protected RectTransform rectTransform;
    private float destinationY;

    public virtual void Init()
    {
        // The default target is the vertical centre. Screen.height / 2 is integer division, so a
        // height of 1081 gives 540.
        SetDestinationY(Screen.height / 2);
        gameObject.SetActive(false);
        rectTransform = (RectTransform)transform;
    }

    public void SetDestinationY(float Y)
    {
        destinationY = Y;
    }

    public void AddToDestinationY(float Y)
    {
        destinationY += Y;
    }

    public IEnumerator MoveUp()
    {
        // The panel's centre starts half its height below zero, which places it just off the
        // bottom edge.
        transform.position = new Vector3(transform.position.x, -rectTransform.sizeDelta.y / 2f);

        while (transform.position.y < destinationY)
        {
            // The final step is clamped to destinationY, so the loop ends exactly on target.
            if (transform.position.y + speed * Time.deltaTime < destinationY)
            {
                transform.position = new Vector2(transform.position.x, transform.position.y + speed * Time.deltaTime);
            }
            else
            {
                transform.position = new Vector2(transform.position.x, destinationY);
            }
            yield return new WaitForEndOfFrame();
        }

        EndMoveUp();
    }

    public IEnumerator MoveDown()
    {
        while (transform.position.y > -rectTransform.sizeDelta.y / 2f)
        {
            // The downward steps are not clamped, so the panel may end slightly below the
            // off-screen point before EndMoveDown deactivates it.
            transform.position = new Vector2(transform.position.x, transform.position.y - speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        EndMoveDown();
    }

    public virtual void EndMoveUp()
    {

    }

    public virtual void EndMoveDown()
    {
        gameObject.SetActive(false);
    }
}
