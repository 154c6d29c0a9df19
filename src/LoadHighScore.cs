/*
 * Shows the current score minus one, matching the last value ScoreInfo displayed before its
 * increment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadHighScore : MonoBehaviour
{
   public Text HighScore;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        HighScore.text = "Score:"+(GameManager.instance.scoreManager.score - 1).ToString();
    }
}
