/*
 * Base for spikes that stay hidden until armed: setting IsActive shows or hides the object, and
 * arming restarts the Show animation; count is the harm Knight applies.
 */
using System.Collections;
using UnityEngine;

public abstract class SpikeAbstract : GroundObject
{
    public int count;
    public Sprite[] sprites;
    public AudioSource audioSource;

    public abstract IEnumerator Show();

    public float speed = 0.1f;

    private bool isActive;

    public override void Awake()
    {
        base.Awake();
        IsActive = false;
    }
    

    public bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            gameObject.SetActive(value);
            if (value)
            {
                // Stops any earlier run so that re-arming starts the animation over.
                StopAllCoroutines();
                StartCoroutine(Show());
            }
            isActive = value;
        }
    }
}
