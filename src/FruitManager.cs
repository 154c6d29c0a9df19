/*
 * Spawns everything that flies up during a round: single fruit, waves, bombs, bought super fruits
 * and finally one boss. Each kind has its own countdown, decremented in Update. A shot launches a
 * prefab from a random spawn point along that point's up vector, at a random speed between
 * minSpeed and maxSpeed. When GameManager's timer runs out, a boss is shot from this object's own
 * position, and isBoss then stops all further spawning.
 */
using UnityEngine;

public class FruitManager : MonoBehaviour
{
    public float timeWava;
    public float timeFruit;
    public float timeShootFruit;
    private float timeShootBomb;
    float timeSuperKiller;
    float timeSuperFruit;
    public Transform bomb;
    public float timeBomb = 5;
    public Transform[] boosFruit;
    public Transform[] fruits;
    public Transform[] points;
    public int maxWava = 5;
    public int minWava = 3; 
    public float maxSpeed = 15;
    public float minSpeed = 13;
    public float speedRotate = 1;
    public bool isBoss = false;
    bool isBomb = false;
    public bool useBomb = false;
    [Header("Fruit For Sale")]
    public Transform superFruitsTimer;
    public Transform superFruitSlow;
    public Transform supetFruitKiller;
    [HideInInspector]
    public bool isFruitTimer = false;
    [HideInInspector]
    public bool isFruitSlow = false;
    [HideInInspector]
    public bool isFruitKiller = false;
    void Start()
    {
        useBomb = true;
        // The store saves a bought super fruit as SuperFruit1 (timer), 2 (slow) and 3 (killer).
        isFruitTimer = PlayerPrefs.GetInt("SuperFruit" + 1) != 0;
        isFruitSlow = PlayerPrefs.GetInt("SuperFruit" + 2) != 0;
        isFruitKiller = PlayerPrefs.GetInt("SuperFruit" + 3) != 0;
        // timeSuperFruit and timeSuperKiller both start at 0, so this picks a value between -2 and
        // 0, and both super-fruit checks fire on the first live frame.
        timeSuperFruit = Random.Range(timeSuperFruit - 2f, timeSuperFruit );
    }

    // Update is called once per frame
    void Update()
    {
        if(GameManager.instance.gameOver || isBoss)
        {
            return;
        }
        if(GameManager.instance.timer >0)
        {
            //Shoot Info Fruit
            timeShootFruit -= Time.deltaTime;
            // While the score is a multiple of 5 (5, 10...), the wave branch replaces single shots
            // until the score changes; it still waits on timeShootFruit.
            if(GameManager.instance.scoreManager.score % 5 == 0)
            {
                GetWavaFruit();
                isBomb = true;
            }else if(timeShootFruit <= 0)
            {
                ShootFruit();
                timeShootFruit = timeFruit;
            }

           

        }

            //Shoot Bomb
            timeShootBomb -= Time.deltaTime;
            if(timeShootBomb <=0 && useBomb)
            {
                ShootBomb();
            }

            //Super Fruit
            timeSuperFruit -= Time.deltaTime;
            timeSuperKiller -= Time.deltaTime;
            if(timeSuperFruit <= 0)
            {
                if(isFruitTimer)
                {
                    ShootSuperFruit(superFruitsTimer);
                }

                if(isFruitSlow)
                {
                    ShootSuperFruit(superFruitSlow);
                }
                // Integer Random.Range excludes the max, so timer and slow fruit share a 3, 4 or 5
                // second gap.
                timeSuperFruit = Random.Range(3,6);
            }

            //Super Fruit Killer
            if(timeSuperKiller <= 0)
            {
                if(isFruitKiller)
                {
                    ShootSuperFruit(supetFruitKiller);
                }
                // Integer range gives 5 to 11 seconds between killer fruit.
                timeSuperKiller = Random.Range(5,12);
            }

            //Boss Fruit
            if(GameManager.instance.timer <= 0)
            {
                // isBoss makes every later Update return at once, so no further boss is shot
                // unless isBoss is cleared.
                int boss = Random.Range(0, boosFruit.Length);
                SingleShoot(boosFruit[boss],transform, Quaternion.identity, 10);
                isBoss = true;
            }
        
        
    }

    void ShootBomb()
    {
            float speedBomb = Random.Range(minSpeed,maxSpeed);
            int point = Random.Range(0, points.Length);

            SingleShoot(bomb, points[point], points[point].rotation, speedBomb);     
               
    }

    void ShootSuperFruit(Transform t)
    {
            float speedFruit = Random.Range(minSpeed,maxSpeed);
            int point = Random.Range(0, points.Length);

            SingleShoot(t,points[point],points[point].rotation,speedFruit);    
    }
    void GetWavaFruit()
    { 
        if(timeShootFruit <= 0)
        {
            // Integer Random.Range excludes maxWava, so the defaults give 3 or 4 fruit in one
            // frame; only the last timeWava assignment matters.
            int wava = Random.Range(minWava, maxWava);
            for(int i =0; i< wava; i++)
            {
                ShootFruit();
                timeShootFruit = timeWava;
            }
        }
                 
    }


    void SingleShoot(Transform t, Transform pos, Quaternion rot, float speed)
    {
            
            GameObject shoot = Instantiate(t.gameObject, pos.position, rot);
            shoot.GetComponent<Rigidbody2D>().velocity = pos.up * speed;
            shoot.GetComponent<Rigidbody2D>().AddTorque(50 * speedRotate);
            isBomb = false;
            // Every shot through here, not just bombs, rearms the bomb countdown to between
            // timeBomb-2 and timeBomb seconds, 3 to 5 by default.
            timeShootBomb = Random.Range(timeBomb-2f, timeBomb);
    }

    void ShootFruit()
    {
        int point = Random.Range(0, points.Length);
        int fruit = Random.Range(0, fruits.Length);
            float speedFruit = Random.Range(minSpeed, maxSpeed);
            // Integer torque from -70 to 69 before speedRotate scaling.
            float rotation = Random.Range(-70,70); 
            GameObject shoot = Instantiate(fruits[fruit].gameObject, points[point].position, points[point].rotation);
            shoot.GetComponent<Rigidbody2D>().velocity = points[point].up * speedFruit;
            shoot.GetComponent<Rigidbody2D>().AddTorque(rotation * speedRotate);
            
        
    }
}
