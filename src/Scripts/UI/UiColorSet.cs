/*
 * Defines the colour bundles the UI reads from State. UiColorSet holds normal and disabled colours
 * for panels and text. StoreColorSet holds store text and background colours and compares them
 * field by field. hsv is a plain triple of floats.
 */
using UnityEngine;

[System.Serializable]
public class UiColorSet
{
    public Color background;
    public Color header_text;
    public Color text;
    public Color background_disabled;
    public Color text_disabled;
}


[System.Serializable]
public struct StoreColorSet
{

    public Color text;
    public Color text_secondary;
    public Color text_disabled;
    public Color background;

    /// <summary>
    /// Two sets are equal only when all four colours compare equal using Color's own ==.
    /// </summary>
    public static bool operator ==(StoreColorSet one, StoreColorSet two)
    {
        bool equal_text = one.text == two.text;
        bool equal_text_secondary = one.text_secondary == two.text_secondary;
        bool equal_text_disabled = one.text_disabled == two.text_disabled;
        bool equal_background = one.background == two.background;

        return equal_text && equal_text_secondary && equal_text_disabled && equal_background;
    }

    public static bool operator !=(StoreColorSet one, StoreColorSet two)
    {
        // Returns true as soon as any one of the four colours differs, which makes it the negation
        // of ==.
        bool equal_text = one.text != two.text;
        bool equal_text_secondary = one.text_secondary != two.text_secondary;
        bool equal_text_disabled = one.text_disabled != two.text_disabled;
        bool equal_background = one.background != two.background;

        return equal_text || equal_text_secondary || equal_text_disabled || equal_background;
    }
}


public struct hsv
{
    public float h;
    public float s;
    public float v;

    public hsv(float h, float s, float v)
    {
        this.h = h;
        this.s = s;
        this.v = v;
    }
}
