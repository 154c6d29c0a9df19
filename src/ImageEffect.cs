/*
 * Fades an Image's alpha along an AnimationCurve each time ApplyEffect is called. timeleft runs
 * from 0 to 1 at speedEffect per second, and a playOnAwake image hides itself when the fade ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageEffect : MonoBehaviour
{
    public AnimationCurve curve;
    Image img;
    public float timeleft = 0;
    public bool isEffect = false;
    public float speedEffect = 1;
    public bool playOnAwake = false;
    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<Image>();

        if(playOnAwake)//Animation Auto Play
        {
            ApplyEffect();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(isEffect)
        {
            // With speedEffect 1 the fade takes one second, and 2 halves that; only alpha changes.
            timeleft += Time.deltaTime * speedEffect;
            float c = curve.Evaluate(timeleft);
            img.color = new Color(img.color.r, img.color.g, img.color.b, c);
            
            if(timeleft >= 1)//Not a loop, only one times
            {
                isEffect = false;
                timeleft = 1;
                if(playOnAwake)
                {
                    gameObject.SetActive(false);
                }
                
            }   
        }
    }

    public void ApplyEffect() //Function to call animation by other scripst
    {
        isEffect = true;
        timeleft = 0;
    }
}
