/*
 * One hero's row on the end-of-round screen. EndOfRound sets the hero, then calls UpdateValues
 * with the current save to show the rank numerals and the progress bar.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EndOfRoundPlayerItem : MonoBehaviour
{
	/// <summary>
	/// Indexed by rank, so rank 3 shows III then IV; "MAX" at index 11 is only the next label at
	/// rank 10.
	/// </summary>
	private string[] rank_numerals = new string[12] 
	{ 
		"", 
		"I", 
		"II", 
		"III", 
		"IV", 
		"V", 
		"VI", 
		"VII", 
		"VIII", 
		"IX", 
		"X",
		"MAX"
	};
	public Image img_thumbnail;
	public TextMeshProUGUI text_prev_rank;
	public TextMeshProUGUI text_next_rank;
	public Slider slider;
	
	public HeroType hero;

	public void UpdateValues(GameSave game_save)
	{
		int rank = game_save.heroRank[hero.heroID];
		text_prev_rank.text = rank_numerals[rank];
		text_next_rank.text = rank_numerals[rank + 1];

		// Progress is measured within the current rank. With requirements of 100 at rank - 1 and
		// 250 at rank, 175 experience fills the slider to 0.5. This reads rank - 1, so rank must
		// be at least 1.
		float num_req = State.LevelUpRequirements[rank] - State.LevelUpRequirements[rank - 1];
		float num_has = game_save.heroExperience[hero.heroID] - State.LevelUpRequirements[rank - 1];

		slider.value = num_has / num_req;
		// Rank 10 or higher overrides the labels and fills the bar.
		if(game_save.heroRank[hero.heroID] >= 10)
		{
			text_prev_rank.text = "MAX";
			text_next_rank.text = "MAX";
			slider.value = 1;
		}
	}
	public void LevelUp()
	{
		State.AudioController.PlaySfx(State.AudioController.clip_purchase_upgrade_max, false);
	}
}
