using UnityEngine;

/// <summary>
/// Sits on an obstacle that a bullet can destroy. A bullet entering its trigger removes both, and
/// listeners play the explosion and award the coins.
/// </summary>
public class DestroyByBulletObstacle : MonoBehaviour {

    public delegate void EventActionEarnCoinOnDestroy();
    public delegate void EventActionPlayExplosionSound();
    public static event EventActionEarnCoinOnDestroy EarnCoinOnDestroy;
    public static event EventActionPlayExplosionSound PlayExplosionSound;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bullet"))
        {
            Destroy(other.gameObject);
            Destroy(gameObject);
            if (PlayExplosionSound != null)
            {
                PlayExplosionSound();
            }
            if (EarnCoinOnDestroy != null)
            {
                EarnCoinOnDestroy();
            }
        }
    }
}
