/*
 * In Start, copies the colour sets set in the inspector into static State fields, where scripts
 * such as script_set_ui_color read them.
 */
using UnityEngine;

public class UiController : MonoBehaviour
{

    [SerializeField]
    private UiColorSet primary_color_set;

    [SerializeField]
    private UiColorSet secondary_color_set;

    [SerializeField]
    private UiColorSet warning_color_set;

    [Header("Store")]
    [SerializeField]
    private StoreColorSet store_color_pistol;
    [SerializeField]
    private StoreColorSet store_color_shotgun;
    [SerializeField]
    private StoreColorSet store_color_smg;
    [SerializeField]
    private StoreColorSet store_color_diy;
    [SerializeField]
    private StoreColorSet store_color_upgrades;


    // Start is called before the first frame update
    void Start()
    {
        // These are assigned in Start, so another script that reads State.UiPrimary in its own
        // Start may see null if it runs first, depending on the script execution order.
        State.UiPrimary = primary_color_set;
        State.UiSecondary = secondary_color_set;
        State.UiWarning = warning_color_set;

        // The array order fixes the index for each set: 0 is pistol, 1 shotgun, 2 smg, 3 diy and 4
        // upgrades, so reordering it changes what each index means.
        State.StoreColorSets = new StoreColorSet[] {
          store_color_pistol,
          store_color_shotgun,
          store_color_smg,
          store_color_diy,
          store_color_upgrades
        };
    }
}
