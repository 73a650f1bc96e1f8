/*
 * Short-lived damage volume: it holds the damage and shooter ID given by the explosion that
 * spawned it and removes itself after about 0.2 seconds of frame time.
 */
using UnityEngine;

public class script_explosionDamageEnemy : MonoBehaviour
{
    public float damage;
    public int idOfPlayerWhoShotMe;
    private float timeLeft = .2f;

    void Start()
    {

    }

    void Update()
    {
        if (timeLeft > 0) timeLeft -= Time.deltaTime;
        else Destroy(gameObject);
    }
}
