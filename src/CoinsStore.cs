/*
 * On Awake, reads the saved HighScore total into HighCoins, first deleting the key when
 * deleteHighScore is set; SaveHighCoins writes HighCoins back. It shares the HighScore key that
 * GameManager adds round scores to.
 */
using UnityEngine;

public class CoinsStore : MonoBehaviour
{
    //Points in scene
    public int coins = 0;
    //Manager Scene Score
    public int HighCoins = 0;
    //Score UI
    ScoreManager score;
    //SaveKeyBuy
    string keySave = "CoinsStore";
    //bool DeleteHighScore if Change Score and Reset
    public bool deleteHighScore;

    private void Awake() // awake to load and initilize
    {
        if(deleteHighScore)//Reset Score and coins
        {
            PlayerPrefs.DeleteKey("HighScore");
        }
        Load();
    }

    void Load()//Get High Score Save DataManager
    {
        HighCoins = PlayerPrefs.GetInt("HighScore");
    }

    public void SaveHighCoins()//Saving Score
    {
        PlayerPrefs.SetInt("HighScore", HighCoins);
    }

}
