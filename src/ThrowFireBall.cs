/*
 * Spawns the fireball prefab at the marker's position and rotation every 5 seconds, starting 5
 * seconds after Start.
 */
using UnityEngine;

public class ThrowFireBall : MonoBehaviour {

    public GameObject fireball;
    public GameObject bulletInstancePosition;
    // Use this for initialization
    void Start()
    {
        InvokeRepeating("InstantiateFireball",5, 5);

    }

    void InstantiateFireball()
    {
        Instantiate(fireball, bulletInstancePosition.transform.position, bulletInstancePosition.transform.rotation);
        
    }
}
