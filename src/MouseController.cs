/*
 * Cuts in-game fruit and bombs with a mouse swipe. While the left button is held and the raw mouse
 * delta exceeds 1, the trail moves to the cursor and a 1x1 box cast at the cursor picks one
 * collider. A FruitInformation hit loses a health point, plays its effect and scores through
 * GameManager, and a BombInformation hit has its bomb effect applied. GameManager swaps this out
 * for MouseUI on game over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseController : MonoBehaviour
{
    public Transform trailMouse;
    private float speedX;
    private float speedY;
   public AudioSource audioCut;
   public AudioSource bombBlast;
    // Start is called before the first frame update
    void Start()
    {
         GameManager.instance.ScoreInfo(Color.white);
         trailMouse = FindObjectOfType<TrailRenderer>().transform;
    }

    // Update is called once per frame
    void Update()
    {
         //MousePos
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        //Mouse Axis
        speedX = Input.GetAxisRaw("Mouse X");
        speedY = Input.GetAxisRaw("Mouse Y");
        
        //Mouse Axis in Vector
        Vector2 mouseAxis = new Vector2(speedX,speedY);

        if(Input.GetMouseButton(0))//Is Mouse Click
        {
           // Drags slower than magnitude 1 neither move the trail nor cut, so a held but still
           // button does nothing.
           if(mouseAxis.magnitude >  1)//Cge axis Mouse is > 1 MAgnitude Trail
            {
                UpdateTrailPosition(mousePos);
                CutFruit(mousePos);
            }
        }
    }

    void CutFruit(Vector2 pos)
    {
        //BoxCast fruits
        RaycastHit2D hit = Physics2D.BoxCast(pos, Vector2.one, 90, Vector2.down, 0.2f);
        
        if(hit.collider != null)
        {
            //Fruits Cut
            if(hit.collider.gameObject.GetComponent<FruitInformation>())
            {
                //Active Fruits
                GetFruit(hit.transform);
                
            }

            //Bomb Get
            if(hit.collider.gameObject.GetComponent<BombInformation>())
            {
               BombInformation b =  hit.collider.gameObject.GetComponent<BombInformation>();
               b.ApplyBombEffect();
               bombBlast.Play();
            }

        }
        Debug.DrawRay(pos, Vector2.up * 0.1f, Color.green);
    }

    void GetFruit(Transform t)
    {
            FruitInformation f = t.gameObject.GetComponent<FruitInformation>();
            // There is no cooldown, so a fruit under the cursor on consecutive frames loses one
            // point per frame.
            f.maxHealth -= 1;
            f.GetEffect();
            GameManager.instance.ScoreInfo(f.colorFruit);
            GameManager.instance.imageScore.sprite = f.GetComponent<SpriteRenderer>().sprite;
            audioCut.Play();
    }

    void UpdateTrailPosition(Vector2 pos)
    {
        //Trail Position with MousePos vector 3
        trailMouse.position = new Vector3(pos.x, pos.y, 0);
    }
}
