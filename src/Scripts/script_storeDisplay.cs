using UnityEngine;

public class script_storeDisplay : MonoBehaviour
{
}
