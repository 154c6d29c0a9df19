/*
 * Health, colour and effects of an in-game fruit, super fruit or boss. MouseController takes one
 * health point per slice and calls GetEffect; once maxHealth is 0 or below, Update cuts the fruit
 * into its pieces, runs a bought super fruit's store function on GameManager and destroys it. A
 * whole fruit that falls into the Dead trigger costs a life, and the last life ends the round.
 */
using UnityEngine;

public class FruitInformation : MonoBehaviour
{
    public int maxHealth = 1;
    public Color colorFruit;
    public ParticleSystem psEffect;
    public GameObject splashFruit;
    public GameObject cut;
    public Sprite[] spriteCut;
    public float speedCut = 5;
    [Header("Fruit For Sale")]
    public bool isFruitTimer = false;
    public bool isFruitSlow = false;
    public bool isFruitKiller = false;

    void Update()
    {
        if(maxHealth <= 0)
        {
            GetCuts();
            RunStoreFunction();
            Destroy(gameObject);
        }
    }

    void GetCuts()
    {
        for(int i = 0; i < spriteCut.Length; i++)
        {
            // Pieces fly apart sideways, one to the left, the next to the right.
            GameObject cuts = Instantiate(cut, transform.position, transform.rotation);
            cuts.GetComponent<SpriteRenderer>().sprite = spriteCut[i];
            cuts.GetComponent<Rigidbody2D>().velocity = cuts.transform.right * speedCut * (i % 2 == 0 ? -1 : 1);
        }
    }

    void RunStoreFunction()
    {
        GameManager manager = GameManager.instance;
        if(isFruitTimer)
        {
            manager.GetNewTimer();
        }
        if(isFruitSlow)
        {
            // The fruit is gone by the time the slow motion ends, so GameManager runs it.
            manager.StartCoroutine(manager.SlowMotion());
        }
        if(isFruitKiller)
        {
            manager.KillAllFruit();
        }
    }

    public void GetEffect()
    {
        Instantiate(psEffect.gameObject, transform.position, Quaternion.identity);
        GameObject splash = Instantiate(splashFruit, transform.position + transform.forward * 1, transform.rotation);
        splash.GetComponent<SpriteRenderer>().color = colorFruit;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.CompareTag("Dead"))
        {
            GameManager manager = GameManager.instance;
            if(!manager.gameOver)//Missed fruit cost a life while the round runs
            {
                manager.lives -= 1;
                manager.X.text = "x" + manager.lives;
                manager.gameOver = manager.lives <= 0;
            }
            Destroy(gameObject);
        }
    }
}
