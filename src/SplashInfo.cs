using UnityEngine;

public class SplashInfo : MonoBehaviour 
{
	
	private SpriteRenderer spriteRend;
	private float alpha = 1f;
	
	// Use this for initialization
	void Start () 
	{
		spriteRend = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		alpha -= (Time.deltaTime / 2);
		spriteRend.color = new Color(spriteRend.color.r, spriteRend.color.g, spriteRend.color.b, alpha);
		
		if (alpha <= 0)
		{
			Destroy(gameObject);
		}
		
	}
}
