/*
 * Drives a fruit that serves as a menu button. Every frame it turns parentRot to face the mouse.
 * Once GetActive(false) is called by the menu cutter, Update spawns maxCuts pieces and then
 * disables its own GameObject; MainMenu watches that change through isActive. GetEffect spawns the
 * particle burst and a splash tinted colorFruit.
 */
using UnityEngine;

public class FruitUI : MonoBehaviour
{
    public Sprite[] spriteCut;
    public GameObject cut;
    public GameObject objectRotate;
    public int maxCuts;
    public Transform parentRot;
    public float speedCut = 5;
    float flap = 1;
    public float distanceCutY = 0.3f;
    public float distanceCutX = 0.3f;
    public float deltaRotate = 1;
    public Color colorFruit;
    public ParticleSystem psEffect;
    public GameObject splashFruit;
    public bool isDead = false;
    public bool isActive = true;
    public string nameButton;
    
    void Start()
    {
        float rotate = Random.Range(-70,70);//Get Rotate Randomize Fruit in Menu Sections
        objectRotate.GetComponent<Rigidbody2D>().AddTorque(rotate);
    }

    // Update is called once per frame
    void Update()
    {
        
        ///Get Position and Rotate LookAt
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float distance = Vector2.Distance(transform.position, pos);
        // Rotation is left unchanged while the cursor is within 0.2 units of the fruit.
        if(distance > 0.2f)
        {
            CutLookAt(parentRot.gameObject, pos, deltaRotate);
        }
        //End

        /// The Fruit Cut
        if(!isActive) 
        {
            GetCuts();
        }

        // Once inactive, the object is disabled, so GetCuts runs on that frame only; bringing it
        // back needs GetActive(true) plus SetActive(true), as the menus' ActiveButtons do.
        gameObject.SetActive(isActive);
    }

    void GetCuts()
    {
        if(maxCuts > 0)
        {
            float rotate = Random.Range(-70,70);
            int numberCut = 0;
            while(numberCut < maxCuts)
            {
                // flap starts at 1 and flips each piece: with maxCuts 2, the first piece moves 0.3
                // up and is launched upward, the second moves 0.3 down and is launched downward.
                flap *= -1;
                GameObject cuts = Instantiate(cut, transform.position, parentRot.localRotation);
                if(distanceCutY > 0)
                {
                    cuts.transform.position -= cuts.transform.up * distanceCutY * flap;
                }
                if(distanceCutX > 0)
                {
                     cuts.transform.position += cuts.transform.right * distanceCutX * flap;
                }
                cuts.transform.localScale = objectRotate.transform.localScale;
                // spriteCut needs at least maxCuts entries, read from index 0 to maxCuts-1.
                cuts.GetComponent<SpriteRenderer>().sprite = spriteCut[numberCut];
                cuts.GetComponent<Rigidbody2D>().AddTorque(rotate);
                cuts.GetComponent<Rigidbody2D>().velocity = cuts.transform.up * speedCut * -flap;//Get Random Velocity to Fruit Cut
                numberCut++;
            }  
        }
    }

    public void GetEffect()// Effect Cut Prefab Called
    {
            Instantiate(psEffect.gameObject, transform.position, Quaternion.identity);
            // The splash sits one unit along transform.forward and takes colorFruit as its tint.
            GameObject splash = Instantiate(splashFruit, transform.position + transform.forward *1 , transform.rotation);
            splash.GetComponent<SpriteRenderer>().color = colorFruit;
            
            
            
    }

    //CutLookAt Pos of StartEnd
    void CutLookAt(GameObject g, Vector3 pos, float delta = 1)
    {
        
        // The z angle is atan2(dx, -dy) in degrees, plus delta; with the cursor straight above, dx
        // is about 0, the angle is about 0, and up points at the cursor; with the cursor to the
        // right, the angle is about -90, which turns up toward +x.
        float distanceX = g.transform.position.x - pos.x - 0.1f;
        float distanceY = g.transform.position.y - pos.y - 0.1f;
        float angle = Mathf.Atan2(distanceX,-distanceY) * 180 / Mathf.PI;//Euler LookAt
        g.transform.eulerAngles = new Vector3(0,0, angle + delta);
    }

    public void GetActive(bool value)//Active or Inactive Fruit prefab
    {
        isActive = value;
    }

}
