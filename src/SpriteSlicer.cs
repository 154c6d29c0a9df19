/*
 * Reads a saved trail index and spawns that trail prefab at this object's position.
 */
using UnityEngine;

public class SpriteSlicer : MonoBehaviour
{

	public GameObject[] psTrail;
	public int numberTrail;

	private void Awake()
	{
		// Key is "Trail1"; with nothing saved, GetInt returns 0, selecting the first prefab.
		numberTrail = PlayerPrefs.GetInt("Trail" + 1);

		Instantiate(psTrail[numberTrail], transform.position, Quaternion.identity);
	}
}
