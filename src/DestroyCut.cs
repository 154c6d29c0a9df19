/*
 * Removes a cut piece after three seconds, or at once when it touches a Dead-tagged trigger.
 */
using UnityEngine;

public class DestroyCut : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 3);
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if(col.gameObject.CompareTag("Dead"))
        {
            Destroy(gameObject);
        }
    }
}
