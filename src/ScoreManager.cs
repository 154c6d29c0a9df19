/*
 * Holds the round score and the saved HighScore total; Start loads the total and zeroes score.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public int score = 0;
    public int maxScore = 0;
    void Start()
    {
        Load();
        score = 0;
    }

    void Load()
    {
        maxScore = PlayerPrefs.GetInt("HighScore");
        PlayerPrefs.Save();
    }
}
