/*
 * Base for anything placed on a tile: caches its SpriteRenderer in Awake and places itself at a
 * parent's position plus its own offset.
 */
using UnityEngine;

public abstract class GroundObject : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Vector3 offset;

    public void SetParent(Transform parent)
    {
        transform.parent = parent;
        transform.position = parent.position;
        transform.Translate(offset);
    }

    public virtual void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
}
