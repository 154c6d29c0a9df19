/*
 * Menu cutter: while the left button is held, it moves the trail to the cursor and casts a
 * 0.2-unit ray upward from it. A FruitUI hit plays its effect and is marked inactive, which
 * FruitUI and MainMenu then act on. A FruitUI that also has BombInformation gets its bomb effect
 * and the blast sound as well. No swipe speed is needed, so holding still over a fruit cuts it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseUI : MonoBehaviour
{
    public Transform trailMouse;
    public AudioSource audioCut;
    public AudioSource bombBlast;
    public bool useExit;
    // Start is called before the first frame update
    void Start()
    {
        trailMouse = FindObjectOfType<TrailRenderer>().transform;
    }

    // Update is called once per frame
    void Update()
    {
         
         //MousePos
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if(Input.GetMouseButton(0))//Is Mouse Click
        {
            UpdateTrailPosition(mousePos);
            CutFruit(mousePos);
            
        }
    }

     void UpdateTrailPosition(Vector2 pos)
    {
        //Trail Position with MousePos vector 3
        trailMouse.position = new Vector3(pos.x, pos.y, 0);
    }

 

    void CutFruit(Vector2 pos)
    {
        //Raycast FruitsUI
       RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.up ,0.2f);

       //Raycast Pos of MousePos
       if(hit.collider != null)
       {
           //Cut Fruits GetActive False Only
           if(hit.collider.gameObject.GetComponent<FruitUI>() && !hit.collider.gameObject.GetComponent<BombInformation>()) 
           {
               FruitUI f = hit.collider.gameObject.GetComponent<FruitUI>();
               f.GetEffect();
               f.GetActive(false);//Compare with MainMenu Scripts (Statements)
               audioCut.Play();
           }
           
           //Cut Bomb
           if(hit.collider.gameObject.GetComponent<FruitUI>() && hit.collider.gameObject.GetComponent<BombInformation>())
           {
               FruitUI f = hit.collider.gameObject.GetComponent<FruitUI>();
               f.GetEffect();
               f.GetActive(false);//Compare with MainMenu Scripts (Statements)
               hit.collider.gameObject.GetComponent<BombInformation>().ApplyBombEffect();
               bombBlast.Play();
           }
       }
       Debug.DrawRay(pos, Vector2.up * 0.1f, Color.green);
    }
 
}
