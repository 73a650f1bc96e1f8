/*
 * At Start, writes "Version " plus State.Version into the TextMeshPro label on this GameObject.
 */
using UnityEngine;
using TMPro;

public class DisplayVersion : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<TextMeshProUGUI>().text = string.Format("Version {0}", State.Version);
    }
}
