using UnityEngine;

public class SpriteSlicer : MonoBehaviour
{

	public GameObject[] psTrail;
	public int numberTrail;

	private void Awake()
	{
		numberTrail = PlayerPrefs.GetInt("Trail" + 1);

		var clone = (GameObject)Instantiate(psTrail[PlayerPrefs.GetInt("Trail" + 1)], transform.position, Quaternion.identity);
	}
}
