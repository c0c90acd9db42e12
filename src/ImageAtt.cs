/*
 * Pulses its object's x and y scale, shrinking or growing by 1.5 per second and reversing once x
 * passes 0.7 going down or 1.3 going up.
 */
using UnityEngine;

public class ImageAtt : MonoBehaviour
{
    private int sign = -1;
    private float speed = 1.5f;

    private void Update()
    {
        transform.localScale = new Vector3(transform.localScale.x + (speed * sign * Time.deltaTime), 
            transform.localScale.y + (speed * sign * Time.deltaTime), transform.localScale.z);

        if ((transform.localScale.x > 1.3f && sign > 0) || (transform.localScale.x < 0.7f && sign < 0))
        {
            sign = -sign;
        }
    }
}
