using UnityEngine;

public class script_explosionDamageEnemy : MonoBehaviour
{
    public float damage;
    public int idOfPlayerWhoShotMe;
    private float frameCount = .2f;

    void Start()
    {

    }

    void Update()
    {
        if (frameCount > 0) frameCount -= Time.deltaTime;
        else Destroy(gameObject);
    }
}
