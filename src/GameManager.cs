/*
 * Singleton that runs a round. It counts the timer down, shows score and time, zooms the camera
 * for the boss and handles game over. Other scripts reach it through instance, and FruitManager
 * reads the timer to decide when to send the boss. Game over banks the round's score into the
 * HighScore pref, zooms back out and, after one second, swaps the camera's MouseController for
 * MouseUI. Extra time, slow clock and clear screen are exposed as public methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //Get Instance of Game Manager Prefab
    public static GameManager instance;

    //Game Camera
    public Camera cam;

    //boolean of GameOver (IsPlayer is Dead)
    public bool gameOver;

    //boolean to effect Camera other function call in script
    public bool effectCamera = false;

    //Timer is level Count
    public float timer;

    ///Start Timer StoredInFloat
    float startTimer;

    //getmanegr of fruit include in Caculator MaxCalc
    public ScoreManager scoreManager;

    //Ui Elements
    [Header("UI Element")]
    //text of score in Game
    public Text textScore;

    //textTimer of level count
    public Text textTimer;

    //Image of fruits with score cut
    public Image imageScore;

    //Boolean of timer, not start without this boolean
    bool isTimer = false;

    //Text X Number lives in game
    public Text X;
    public int lives = 3;

    private void Awake() {
        if(instance != null)
        {
            Destroy(gameObject);
        }
        instance = this;
    }
    void Start()
    {
        // startTimer keeps the full length so the timer colour can fade from green at full time to
        // red at zero.
        startTimer = timer;
        isTimer = true;
    }

    public void ScoreInfo(Color c)
    {
        // The text shows the score before this increment; MouseController's opening call shows 0
        // and leaves score at 1.
        textScore.text = "Score: " + scoreManager.score;
        scoreManager.score++;
        textScore.color = c;
    }
    // Update is called once per frame
    void Update()
    {
        if(gameOver)//Case Game Over only
        {
            // This runs every frame while gameOver, but score is zeroed after the first add, so
            // only that first frame raises the saved total.
            scoreManager.maxScore = PlayerPrefs.GetInt("HighScore");
            scoreManager.maxScore += scoreManager.score;
             PlayerPrefs.SetInt("HighScore",scoreManager.maxScore);
             scoreManager.score = 0;
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, 5, Time.deltaTime * 15);
            StartCoroutine(ChangeMouse());
            return;
        }
        EffectCamera();
        if(isTimer)
        {
            if(timer > 0)
            {
                timer -= Time.deltaTime;
                textTimer.text = "Timer: " + timer.ToString("0");
            }
            if(timer <= 0)
            {
                 // At zero, the scene at build index 2 is loaded.
                 SceneManager.LoadScene(2);
            }
        }
        // timer/startTimer runs from 1 to 0, so 30 of 60 seconds left gives the midpoint colour;
        // Color.Lerp clamps values above 1 after bonus time.
        textTimer.color = Color.Lerp(Color.red,Color.green, timer/startTimer);
    }

    public IEnumerator SlowMotion()
    {
        // Clearing isTimer freezes the countdown and the scene change for three seconds; the timer
        // colour still updates.
        isTimer = false;
        yield return new WaitForSeconds(3);
        isTimer = true;
    }

    //Game Over Call
    public IEnumerator ChangeMouse()
    {
        yield return new WaitForSeconds(1);
        // Switches input from in-game slicing to the menu cutter.
        cam.gameObject.GetComponent<MouseUI>().enabled = true;
        cam.gameObject.GetComponent<MouseController>().enabled  = false;
    }

    public void EffectCamera()//Dolly Camera Zoom Fruits Boss
    {
        if(effectCamera)
        {
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, 3, Time.deltaTime * 15);
        }
    }

    public void GetNewTimer()//Run Store Function
    {
        // Integer Random.Range adds 2, 3 or 4 seconds.
        timer += Random.Range(2,5);
    }
    public void KillAllFruit()//Run Store Function
    {
        FruitInformation[] fruit = FindObjectsOfType<FruitInformation>();
        if(fruit.Length > 0)
        {
            for(int i =0; i < fruit.Length; i++)
            {
                // Boss fruit are spared; every other FruitInformation gets maxHealth 0 and adds
                // one point.
                if(!fruit[i].gameObject.GetComponent<BossFruit>())//IsNotBossFruit kill fruits and caculate score with caculate max point!
                {
                    fruit[i].maxHealth = 0;
                    scoreManager.score += 1;
                }
            }
        }
    }

  
}
