/*
 * Boss health display with a trailing white bar. UpdateBossHealth moves the main slider at once,
 * and each frame the white slider follows it with SmoothDamp, so damage shows as a white strip
 * that shrinks over roughly whiteTextBarValueSpeed seconds.
 */
using UnityEngine.UI;
using TMPro;
using UnityEngine;

public class script_hud_bossHealthbar : MonoBehaviour
{
    [SerializeField] private Slider healthBar;
    [SerializeField] private Image healthBarBackground;

    [SerializeField] private Slider healthBarWhite;
    [SerializeField] private TextMeshProUGUI bossNameField;

    [SerializeField] private float whiteTextBarValueSpeed = .3f;
    private float whiteTextBarValue;
    /// <summary>
    /// SmoothDamp's velocity state, carried between frames through ref.
    /// </summary>
    private float yVelocity = 0f;

    public void SetBossName(string bossName)
    {
        bossNameField.text = bossName;
    }

    public void SetColor(Color color)
    {
        healthBarBackground.color = color;
    }

    public void UpdateBossHealth(float health)
    {
        healthBar.value = health;
    }

    private void Update()
    {
        healthBarWhite.value = Mathf.SmoothDamp(healthBarWhite.value, healthBar.value, ref yVelocity, whiteTextBarValueSpeed);
    }
}
