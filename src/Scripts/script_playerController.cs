using UnityEngine;

public class script_playerController : MonoBehaviour
{
    public int playerID;
    [HideInInspector] public float hitTime;
    [HideInInspector] public GameObject reference_store;
}
