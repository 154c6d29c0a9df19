/*
 * Turns cut menu fruit into menu actions. Each LateUpdate, it checks every listed FruitUI that
 * MouseUI has marked inactive and acts on its tag. Level loads the build index in level_0 or
 * level_1, chosen by nameButton. Store swaps the sprite panel for the store, Bomb quits, and
 * Credits hides uiHide and shows the credits. ActiveButtons puts all fruit and panels back to the
 * starting menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject[] uiHide;
    public GameObject uiStore;
    public GameObject uiSprites;
    public GameObject uiCredits;
    public FruitUI[] fruitSprite;
    public int level_0, level_1;
    bool isClosing = false;
    // Start is called before the first frame update
    void Start()
    {
          
    }

    // Update is called once per frame
    void LateUpdate()
    {
        for(int i =0; i < fruitSprite.Length; i++)
        {
            // isActive stays false until ActiveButtons resets it, so this branch runs on every
            // frame after the cut; LateUpdate sees a cut made in MouseUI's Update on the same
            // frame.
            if(!fruitSprite[i].isActive) // Get Update everyframe checking Fruit is dead!
            {
                if(fruitSprite[i].gameObject.CompareTag("Level"))//Fruit Havea tag Level, active this type of fruit
                {
                    // nameButton must match exactly; a Level fruit with any other name does
                    // nothing.
                    if(fruitSprite[i].nameButton == "Level_0" && !isClosing)//Fruit Havea nameButton row matching with this function, active the index 0 of build setting and load
                    {
                        StartCoroutine(LoadLevel(level_0));
                    }
                    if(fruitSprite[i].nameButton == "Level_1" && !isClosing)
                    {
                        StartCoroutine(LoadLevel(level_1));
                    }
                }

                if(fruitSprite[i].gameObject.CompareTag("Store")) //Active the Store UI
                {
                    uiSprites.SetActive(false);
                    uiStore.SetActive(true);
                }

                if(fruitSprite[i].gameObject.CompareTag("Bomb") && !isClosing)//Click Bomb and Exit Game
                {
                    StartCoroutine(ExitGame());
                }

                if(fruitSprite[i].gameObject.CompareTag("Credits")) //Active the Credits Object Scene
                {
                    for(int j =0; j < uiHide.Length; j++)//Hide UI GameObject Elements in UI Section
                    {
                        uiHide[j].SetActive(false);
                    }
                    uiCredits.gameObject.SetActive(true);
                }
            }
        }
    }

    public void ActiveButtons()
    {
        
        foreach(FruitUI fruits in fruitSprite)
        {
            fruits.GetActive(true);
            fruits.gameObject.SetActive(true);
            // The panels are reset inside the loop, so with an empty fruitSprite array they are
            // left as they are.
            uiSprites.SetActive(true);
            for(int i =0; i < uiHide.Length; i++)//Active UI GameObject Elements in UI Section
            {
                uiHide[i].SetActive(true);
            }
            uiStore.gameObject.SetActive(false);
            uiCredits.gameObject.SetActive(false);
        }
    }
    IEnumerator LoadLevel(int i)
    {
        isClosing = true;
        uiSprites.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        // The scene loads half a second after the sprite panel is hidden.
        SceneManager.LoadScene(i);
    }

    IEnumerator ExitGame()
    {
        isClosing = true;
         uiSprites.SetActive(false);
        yield return new WaitForSeconds(1);
        Application.Quit();
    }
}
