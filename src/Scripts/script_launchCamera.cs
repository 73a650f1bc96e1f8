/*
 * Camera shake: each frame the camera is placed at the parent transform's position plus a fresh
 * random offset of up to cameraShake on each axis, so offsets never build up, and a value of 0
 * holds it still.
 */
using UnityEngine;

public class script_launchCamera : MonoBehaviour
{
    [SerializeField] private float cameraShake;
    [SerializeField] private Transform parentPosition;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 shake = new Vector3(0, 0, 0);
        shake.x = Random.Range(-cameraShake, cameraShake);
        shake.y = Random.Range(-cameraShake, cameraShake);
        shake.z = Random.Range(-cameraShake, cameraShake);

        gameObject.transform.position = parentPosition.position + shake;
    }
}
