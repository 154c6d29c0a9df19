/*
 * Slows the boss fruit to a hover once it rises above y = -3, flags GameManager to zoom the
 * camera, and sets its maxHealth to zero four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossFruit : MonoBehaviour
{
    Rigidbody2D rb;
    bool isDying = false;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if(transform.position.y > -3)
        {
            rb.gravityScale -= Time.deltaTime;
            rb.drag += Time.deltaTime;
            rb.angularDrag += Time.deltaTime;
            // Clamping stops gravity going negative, which would push the fruit upward.
            if(rb.gravityScale <= 0)
            {
                rb.gravityScale = 0;
                rb.drag = 5;
            }
            GameManager.instance.effectCamera = true;
            if(!isDying)
            {
                StartCoroutine(DeadForTime());
            }
        }
    }

    IEnumerator DeadForTime()
    {
        isDying = true;
        yield return new WaitForSeconds(4);
        GetComponent<FruitInformation>().maxHealth =0;
    }
}
