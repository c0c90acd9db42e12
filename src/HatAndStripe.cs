/*
 * Holds the hat and stripe renderers that Ground layers above a knight.
 */
using UnityEngine;

public class HatAndStripe : MonoBehaviour
{
    public SpriteRenderer spriteRendererHat;
    public SpriteRenderer spriteRendererStripe;
}
