using UnityEngine;

/**
 * the script_bombDropoff, this goes onto the bomb dropoff location.
 *
 * An marker for the bomb recipient.
 */
public class script_bombDropoff : MonoBehaviour
{
    /**
     * The globals are used to check whether the bomb exists.
     */
    Globals global;

    /**
     * Mesh of the marker for use in updating it's visibility.
     */
    public GameObject dropOffMesh;

    /**
     * Mesh of walls to change, used to show that the bomb went off and things broke.
     */
    public MeshRenderer[] wallToChange;

    /**
     * Materials of the walls that get changed when the bomb goes off using the wallToChange
     */
    public Material[] wallBrokenMaterial;


    /**
     * The collider that can be deactivated when the marker is inactive.
     * If there is no pass-through collider, the player will push off it.
     */
    public GameObject collisionBoxToDestroy;

    /**
     * Has the bomb gone off there?
     */
    public bool exploded;

    void Awake()
    {
        //get globals
        global = GameObject.Find("Globals").GetComponent<Globals>();
    }

    void Start()
    {
        // Polls every 0.1 s after a 1 s delay rather than every frame.
        InvokeRepeating("UpdateMesh",1,0.1f);
    }

    /// <summary>
    /// Each wall takes the material at the same index, so wallBrokenMaterial must be at least as
    /// long as wallToChange. With no walls, the loop body never runs, so the marker, the poll and
    /// the collider all stay.
    /// </summary>
    public void UpdateMaterial(){
        for (int i = 0; i < wallToChange.Length; i++)
        {
            wallToChange[i].material = wallBrokenMaterial[i];
            dropOffMesh.SetActive(false);
            CancelInvoke("UpdateMesh");
            Destroy(collisionBoxToDestroy);
        }    
    }

    /**
     * Update the mesh every 0.1 seconds to show it's active status.
     *
     */
    void UpdateMesh()
    {
        if (global.bombExists) {
            dropOffMesh.SetActive(true);
        }
        else if (exploded == true) {
          dropOffMesh.SetActive(false);
        }
        else {
          dropOffMesh.SetActive(false);
        }
    }

}
