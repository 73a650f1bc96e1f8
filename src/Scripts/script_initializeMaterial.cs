/*
 * Assigns the given texture as the material's main texture on load, then removes this object.
 */
using UnityEngine;

public class script_initializeMaterial : MonoBehaviour
{
    [SerializeField] private Material mat;
    [SerializeField] private Texture texture;

    void Awake()
    {
        mat.mainTexture = texture;
        Destroy(gameObject);
    }
}
