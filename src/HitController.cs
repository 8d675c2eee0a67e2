using UnityEngine;

/// <summary>
/// The hit a shot carries. A shot of the hero or of the clone hits the enemy it touches with the
/// hero's damagePlayer; an enemy's arrow, bomb or boss shot hits the hero with the damageEnemy of
/// the enemy that fired it. Either is gone on its hit.
/// </summary>
public class HitController : MonoBehaviour
{
    public bool isEnemy;
    public int damageEnemy;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (isEnemy && other.gameObject.tag == "Player")
        {
            other.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
            Destroy(gameObject);
        }
        else if (!isEnemy && other.gameObject.GetComponent<EnemyController>() != null)
        {
            int damagePlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().damagePlayer;
            other.gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 1);
            Destroy(gameObject);
        }
    }
}
