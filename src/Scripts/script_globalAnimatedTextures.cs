/*
 * Flipbook-animates the emission map of each listed material by stepping through its frame
 * textures on a timer. Because the material assets themselves are changed, every renderer using
 * one of them shows the same frame.
 */
using UnityEngine;

public class script_globalAnimatedTextures : MonoBehaviour
{
    [System.Serializable]
    private class materialToAnimate
    {
        public Material material;
        public Texture[] emmisionFrames;
        public float animationSpeed;

        [HideInInspector] public float animationTime;
        [HideInInspector] public float animationTimeMax;
        [HideInInspector] public int animationCurrentFrame;
    }

    [SerializeField] materialToAnimate[] materialList;

    void Start()
    {
        for(int i = 0; i < materialList.Length; i++)
        {
            // The countdown starts from 1, so animationSpeed sets frames per second: a speed of 10
            // swaps the frame every 0.1 seconds.
            materialList[i].animationTimeMax = 1;
            materialList[i].animationTime = materialList[i].animationTimeMax;
        }
    }

    void Update()
    {
        for (int i = 0; i < materialList.Length; i++)
        {
            materialList[i].animationTime -= Time.deltaTime * materialList[i].animationSpeed;
            if (materialList[i].animationTime <= 0)
            {
                // The counter is advanced before the texture is set, so the first swap shows frame
                // 1, and the sequence returns to frame 0 after the last frame.
                materialList[i].animationCurrentFrame++;
                if (materialList[i].animationCurrentFrame >= materialList[i].emmisionFrames.Length) materialList[i].animationCurrentFrame = 0;

                materialList[i].material.SetTexture("_EmissionMap", materialList[i].emmisionFrames[materialList[i].animationCurrentFrame]);
                materialList[i].animationTime = materialList[i].animationTimeMax;
            }
        }
    }
}
