/*
 * Quits the application one second after a listed menu fruit tagged Bomb is cut; ActiveButtons
 * marks every listed fruit active and enables it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Exit : MonoBehaviour
{
    public FruitUI[] fruitSprite;
    bool isClosing = false;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A Bomb-tagged fruit that MouseUI has cut starts the quit.
        for(int i =0; i < fruitSprite.Length; i++)
        {
            if(!fruitSprite[i].isActive && fruitSprite[i].gameObject.CompareTag("Bomb") && !isClosing)
            {
                StartCoroutine(ExitGame());
            }
        }
    }
     public void ActiveButtons()
    {
        
        foreach(FruitUI fruits in fruitSprite)
        {
            fruits.GetActive(true);
            fruits.gameObject.SetActive(true);
        }
    }
    IEnumerator ExitGame()
    {
        isClosing = true;
        yield return new WaitForSeconds(1);
        Application.Quit();
    }
}
