/*
 * Keeps a store object's material in step with the intermission flag: lit outside intermission,
 * unlit during it. Each frame it checks the current shared material first, so the renderer is
 * reassigned only when the flag has changed.
 */
using UnityEngine;

public class script_lastMinuteAmmo : MonoBehaviour
{
    Globals global;

    public GameObject storeObject;
    public GameObject indicator;

    public Material lit;
    public Material unlit;

    void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();
        // The indicator is switched on here and not touched again by this script.
        indicator.SetActive(true);
        storeObject.GetComponent<MeshRenderer>().material = lit;
    }

    // Update is called once per frame
    void Update()
    {
        checkForUpdate();
    }

    void checkForUpdate()
    {
        Material mat = storeObject.GetComponent<MeshRenderer>().sharedMaterial;

        if (global.intermission)
        {
            if (mat != unlit)
            {
                storeObject.GetComponent<MeshRenderer>().material = unlit;
            }
            
        }
        else
        {
            if (mat != lit)
            {
                storeObject.GetComponent<MeshRenderer>().material = lit;
            }
        }
    }
}
