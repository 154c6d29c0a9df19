/*
 * Public UI actions: opening a given URL, or loading the scene whose build index follows the
 * current one.
 */
using UnityEngine;

public class UIManager : MonoBehaviour 
{

	public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }

	public void ApplyNextLevel()
	{	// Загружаем уровень												
		Application.LoadLevel(Application.loadedLevel +1);
	}
}
