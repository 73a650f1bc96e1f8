/*
 * Colours a background image, a text and an optional header from one of the shared State colour
 * sets, chosen by color_set_id in Start. It applies the normal or the disabled colours again
 * whenever SetState or SwitchState changes the disabled flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/**
 * Generic color swapper, if there's a header text colour it gets it's colour overwritten.
 *
 * Takes a color_set_id:
 * ..0 : The first color in the list
 * ..1 : The second color in the list
 * ..2 : The third color in the list
 */
public class script_set_ui_color : MonoBehaviour
{
    [TooltipAttribute("0: Primary\n1: Secondary\n2: Warning")]
    [SerializeField]
    private int color_set_id = 0;
    public bool disabled = false;

    [SerializeField]
    private Image header;
    [SerializeField]
    private TextMeshProUGUI header_text;
    [SerializeField]
    private Image background;
    [SerializeField]
    private TextMeshProUGUI text;

    UiColorSet color_set;
    
    
    void Start()
    {
        // Primary stays in place for any id other than 1 or 2, so an id of 5 also gets the primary
        // colours.
        color_set = State.UiPrimary;
        switch (color_set_id)
        {
            case 0:
                color_set = State.UiPrimary;
                break;
            case 1:
                color_set = State.UiSecondary;
                break;
            case 2:
                color_set = State.UiWarning;
                break;
        }

        UpdateColors();
    }

    /// <summary>
    /// Needs Start to have picked color_set first; before that, color_set is null.
    /// </summary>
    public void SetState(bool _disabled) {
        disabled = _disabled;
        UpdateColors();
    }

    public void SwitchState() {
        disabled = !disabled;
        UpdateColors();
    }

    void UpdateColors() {
        if (disabled) {
            background.color = color_set.background_disabled;
            text.color = color_set.text_disabled;
            // Only header is checked, so header_text must be assigned whenever header is.
            if (header != null)
            {
              header.color = color_set.background_disabled;
              // The set has no separate disabled header colour, so disabled header text uses
              // text_disabled.
              header_text.color = color_set.text_disabled;
            }
            // Returning here skips the block below that applies the normal colours.
            return;
        }
    
        background.color = color_set.background;
        text.color = color_set.text;
        if (header != null)
        {
          header.color = color_set.background;
          header_text.color = color_set.header_text;
        }

    }

}
