using UnityEngine;

public class script_debug : MonoBehaviour
{
}
