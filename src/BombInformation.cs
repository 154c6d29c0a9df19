/*
 * A bomb, in a round or as the quit fruit of a menu. ApplyBombEffect spawns the blast at the bomb
 * and, in a round, ends it through GameManager; in a menu, where there is no GameManager, only the
 * blast shows and the menu does the quitting.
 */
using UnityEngine;

public class BombInformation : MonoBehaviour
{
    public ParticleSystem psBlast;

    public void ApplyBombEffect()
    {
        Instantiate(psBlast.gameObject, transform.position, Quaternion.identity);
        if(GameManager.instance != null)
        {
            GameManager.instance.gameOver = true;
        }
    }
}
