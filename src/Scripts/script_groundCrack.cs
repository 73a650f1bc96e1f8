/*
 * Decal placement: lifts the crack just above y = 0, lays it flat with a random spin about the
 * vertical axis, gives it a random uniform size between minScale and maxScale, and optionally
 * removes it after timeBeforeDestroy seconds.
 */
using UnityEngine;

public class script_groundCrack : MonoBehaviour
{
    public float minScale;
    public float maxScale;
    public bool selfDestruct;
    public float timeBeforeDestroy;

    void Start()
    {
        Vector3 pos = transform.position;
        pos.y = .001f;
        transform.position = pos;

        Quaternion rotation = Quaternion.Euler(90, Random.Range(0f, 360f), 0);
        transform.rotation = rotation;

        float scale = Random.Range(minScale, maxScale);
        Vector3 newScale = new Vector3(scale, scale, 1);
        transform.localScale = newScale;

        if (selfDestruct)
        {
            Invoke("destroySelf", timeBeforeDestroy);
        }
    }

    void destroySelf()
    {
        Destroy(gameObject);
    }
}
