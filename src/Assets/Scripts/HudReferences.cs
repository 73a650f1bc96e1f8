/*
 * In Awake, puts the store UI object set in the inspector into the static State.StoreUI, so other
 * scripts can reach it without their own reference.
 */
using UnityEngine;

public class HudReferences : MonoBehaviour
{
    [SerializeField]
    private GameObject store_ui;

    private void Awake () {
        State.StoreUI = store_ui;
    }
}
