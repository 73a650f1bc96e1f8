/*
 * Registers itself as State.InputController and each frame records whether Submit went down in
 * that frame.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    [HideInInspector] public bool universal_a_pressed;

    void Awake()
    {
        State.InputController = this;
    }

    void Update()
    {
        universal_a_pressed = Input.GetButtonDown("Submit");
    }
}
