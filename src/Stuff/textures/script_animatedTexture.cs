using UnityEngine;

public class script_animatedTexture : MonoBehaviour
{
    [Header("Base Information")]
    //gameObject information/main material
    GameObject thisObject;
    Material baseMaterial;

    //animation speed and emmision/base texture toggle
    public bool emmisionAnimated;
    public bool textureAnimated;
    public float animationSpeed;

    //sprites
    [Header("Sprites")]
    public Texture[] emmisionSprites;
    public Texture[] textureSprites;

    //animation rate Counters
    private float animationTimeMax;
    private float animationTime;

    //frame counter
    private int currentFrame_emmision;
    private int currentFrame_texture;


    // Start is called before the first frame update
    void Start()
    {
        //set basic animation info
        animationTimeMax = 1;
        // With a max of 1, animationSpeed is frames per second, e.g. 4 changes the frame every
        // 0.25 s.
        animationTime = animationTimeMax;

        //set frame counter
        currentFrame_emmision = 0;
        currentFrame_texture = 0;

        //get objecta and base material
        thisObject = this.gameObject;
        // Reading .material gives this renderer its own material instance, so frame swaps don't
        // touch other objects sharing the asset.
        baseMaterial = thisObject.GetComponent<MeshRenderer>().material;

        //set first sprites
        if (emmisionAnimated) {baseMaterial.SetTexture("_EmissionMap",emmisionSprites[0]);}
        if (textureAnimated) {baseMaterial.SetTexture("_BaseMap",textureSprites[0]);}

    }

    // Update is called once per frame
    void Update()
    {
        //negative animation speeds don't work so set it to zero to avoid weird errors
        if ( animationSpeed < 0 ) {
            // Clamped so time only counts down; zero holds the current frame.
            animationSpeed = 0;
        }

        animationTime -= Time.deltaTime * animationSpeed;
        if ( animationTime <= 0 ) {
            // The timer is reset rather than carried over, so any overshoot past zero is dropped
            // and at most one frame advances per Update.
            animationTime = animationTimeMax;
            if ( emmisionAnimated ) {updateEmmisionMap();}
            if ( textureAnimated ) {updateTextureMap();}
        }
    }

    //update emmision map
    void updateEmmisionMap () {
        // Wraps to the first frame after the last.
        currentFrame_emmision += 1;
        if ( currentFrame_emmision >= emmisionSprites.Length ) {
            currentFrame_emmision = 0;
        }
        baseMaterial.SetTexture("_EmissionMap",emmisionSprites[currentFrame_emmision]);
    }

    //update base texture
    void updateTextureMap () {
        currentFrame_texture += 1;
        if ( currentFrame_texture >= textureSprites.Length ) {
            currentFrame_texture = 0;
        }
        baseMaterial.SetTexture("_BaseMap",textureSprites[currentFrame_texture]);
    }
}
