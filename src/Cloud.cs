/*
 * Drifts a cloud sprite horizontally across a fixed band, and at each wrap rerolls its sprite,
 * scale, flips, height and speed around its starting height. Game.CheckForClouds forwards clicks
 * to Click. On the third click the cloud stops drifting, and a coroutine drops it with growing
 * speed until it is below y = -10, then deactivates it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public bool isForward = false;
    public SpriteRenderer spriteRenderer;
    public Sprite[] spriteCloud;
    public Game game;
    private float Y = 0;    
    private float minX = 0;
    private float maxX = 0;
    private float speed = 0;
    public int clicks = 0;
    bool isFallDown = false;

    public void Start()
    {
        Init();
    }

    public void Init()
    {
        // Y is the base height, and every ChangeShape offsets from it by up to 1.5 units, so the
        // offsets never accumulate.
        Y = transform.position.y;
        GetScreenBorders();
        ChangeShape();
    }

    public void GetScreenBorders()
    {
        minX = -13.5f;
        maxX = 13.5f;
    }

    public void Update()
    {
        if (!isFallDown)
        {
            if (!isCrossBorder())
            {
                transform.position = new Vector3(transform.position.x + speed * Time.deltaTime * (isForward ? 1 : -1), transform.position.y);
            }
            else
            {
                ChangeShape();
                // Wraps to the opposite edge: a forward cloud reaching 13.5 reappears at -13.5.
                transform.position = new Vector3((isForward ? minX : maxX), transform.position.y);                
            }
        }
    }

    public bool isCrossBorder()
    {
        return isForward ? transform.position.x >= maxX : transform.position.x <= minX;
    }

    void ChangeShape()
    {
        spriteRenderer.sprite = spriteCloud[UnityEngine.Random.Range(0, spriteCloud.Length)];
        transform.localScale = Vector3.one * UnityEngine.Random.Range(0.6f, 1f);
        spriteRenderer.flipX = (UnityEngine.Random.Range(0, 2) == 0);
        spriteRenderer.flipY = (UnityEngine.Random.Range(0, 2) == 0);
        transform.position = new Vector3(transform.position.x, Y + UnityEngine.Random.Range(-1.50f, 1.50f));
        speed = UnityEngine.Random.Range(0.15f, 0.25f);
    }

    public void Click()
    {
        game.gameSound.PlaySound(game.gameSound.audioClick);
        clicks++;
        // Tests equality rather than >=, so the fall starts once; later clicks only play the sound
        // and count.
        if(clicks == 3)
        {
            StartFallDown();
        }
    }

    private void StartFallDown()
    {
        isFallDown = true;
        StopAllCoroutines();
        StartCoroutine(FallDown());        
    }

    IEnumerator FallDown()
    {
        int addonSpeed = 1;
        spriteRenderer.flipY = true;
        while (transform.position.y > -10f)
        {
            // The fall step grows by one speed unit each frame: with speed 0.2 the first frames
            // move 0.2, 0.4, then 0.6 units per second, times deltaTime.
            transform.position = new Vector3(transform.position.x, transform.position.y - speed * addonSpeed * Time.deltaTime);
            addonSpeed++;
            yield return new WaitForEndOfFrame();
        }        
        EndFallDown();
    }

    private void EndFallDown()
    {        
        gameObject.SetActive(false);
    }
}
