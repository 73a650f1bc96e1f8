/*
 * Arrow flash: Activate makes the image fully opaque, then UpdateAlpha re-runs itself through
 * zero-delay Invoke, lowering alpha by 1.5 per second, so the flash fades out in about 0.67
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class script_mapSelect_arrowHighlight : MonoBehaviour
{
    [SerializeField] Image img;

    private float alpha;

    public void Activate()
    {
        alpha = 1f;
        UpdateAlpha();
    }

    private void UpdateAlpha()
    {
        alpha -= Time.deltaTime * 1.5f;
        Color newColor = img.color;
        newColor.a = alpha;
        img.color = newColor;

        if (alpha > 0) Invoke("UpdateAlpha", 0f);
    }
}
