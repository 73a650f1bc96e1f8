/*
 * Runs the end-of-round experience screen as a small state machine. Update calls whichever
 * StateDelegate is current each frame, and the public Start and Display methods swap in a step
 * while pausing the Animator by setting its speed to 0. The screen counts State.ExperiencePool up
 * on screen, then drains it back to zero while feeding the drained amount into each participating
 * hero's saved experience, ranking heroes up and queueing popups. After the drain it saves, clears
 * the pool, refreshes hero-select unlocks and steps through popups on the A button. SelfDestroy
 * then clears the blur and removes the screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EndOfRound : MonoBehaviour
{
    /// <summary>
    /// The per-frame step that Update runs; state is null whenever nothing should tick.
    /// </summary>
    private delegate void StateDelegate();

    [SerializeField] 
    private Transform tran_player_item_parent;
    [SerializeField]
    private GameObject obj_player_item;
    [SerializeField]
    private TextMeshProUGUI text_experience_counter;
    [SerializeField]
    private TextMeshProUGUI text_popup;
    [SerializeField]
    private Image img_popup;
    [SerializeField]
    private Animator anim_popup;

    [Header("Audio")]
    [SerializeField]
    private AudioClip clip_experience_tick;

    private Animator anim;
    private GameSave game_save;

    /// <summary>
    /// Set once the drain has ended and the save has been written.
    /// </summary>
    private bool finished_giving_experience;

    /// <summary>
    /// Tick pitch climbs during the count-up and falls during the drain, starting from wherever the
    /// count-up left it.
    /// </summary>
    private float audio_experience_pitch = 1f;
    private float audio_min_delay = 0.05f; //Number of seconds before audio may be played again
    private float audio_time_since = 0; //Amount of time that has passed since last audio played
    /// <summary>
    /// A tick plays only when the floored counter differs from this value.
    /// </summary>
    private int audio_last_experience_count; //Last experience tick count when an audio play was called

    private StateDelegate state;

    /// <summary>
    /// Displayed experience: counted up toward the pool, then drained from that final value back to
    /// 0.
    /// </summary>
    private float current_experience_count;

    void Start()
    {
        // With no experience earned there is nothing to show, so unlocks are refreshed at once and
        // the screen removes itself before any save is loaded.
        if (State.ExperiencePool == 0)
        {
            foreach(script_hub_heroSelect m in State.Global.hub_heroSelectMenu)
            {
                m.UpdateUnlocks();
            }
            Destroy(gameObject);
            return;
        }

        SaveManager save_manager = new SaveManager();
        game_save = save_manager.CurrentSave();

        anim = gameObject.GetComponent<Animator>();
        text_experience_counter.text = "0 XP";
        State.Blur = true;

        HeroType[] heroes = Resources.LoadAll<HeroType>("Heroes");
        // Several players may pick the same hero. addedPlayers keeps one item per distinct heroID,
        // so a shared hero gets experience once, not once per player.
        List<int> addedPlayers = new List<int>();
        foreach(ActivePlayer _player in State.ActivePlayers)
        {
            if(!addedPlayers.Contains(_player.hero.heroID))
            {
                addedPlayers.Add(_player.hero.heroID);
                // First throws if no asset under Resources/Heroes has this heroID.
                HeroType hero = heroes.Where(h => h.heroID == _player.hero.heroID).First();

                EndOfRoundPlayerItem item = Instantiate(obj_player_item, tran_player_item_parent).GetComponent<EndOfRoundPlayerItem>();
                item.img_thumbnail.sprite = hero.headshot;
                item.hero = hero;
                item.UpdateValues(game_save);
                player_items.Add(item);
            }
        }
    }

    void Update()
    {
        if (state == null)
        {
            return;
        }
        state();
    }

    public void StartExperienceCounter()
    {
        // Freezing the Animator holds the screen's timeline here; EndExperienceCounter restores
        // the speed once the count finishes.
        anim.speed = 0;
        state = new StateDelegate(UpdateExperienceCounter);
    }

    private void UpdateExperienceCounter()
    {
        // Exponential ease toward the pool. Each frame closes a Time.deltaTime * 3.5 share of the
        // gap. At 60 fps that is about 5.8%, so a 1000 XP pool shows 58 on the first frame, and
        // the steps shrink as the counter nears the pool.
        current_experience_count = Mathf.Lerp(current_experience_count, State.ExperiencePool, Time.deltaTime * 3.5f);
        text_experience_counter.text = current_experience_count.ToString("F0") + " XP";

        int temp = Mathf.FloorToInt(current_experience_count);
        float diff = State.ExperiencePool - current_experience_count;
        audio_time_since += Time.deltaTime;
        // Ticks are limited to one per audio_min_delay seconds, except within 10 XP of the target,
        // where every whole-number change plays.
        if (temp != audio_last_experience_count)
        {
            if (audio_time_since >= audio_min_delay || diff <= 10)
            {
                audio_experience_pitch += 0.015f;
                State.AudioController.PlaySfxManualPitch(clip_experience_tick, audio_experience_pitch);
                audio_last_experience_count = temp;
                audio_time_since = 0;
            }
        }

        // Lerp never lands exactly on the target, so within 1 XP, or past it, the value snaps to
        // the pool and the step stops. The Animator resumes 0.75 s later.
        if (Mathf.Abs(current_experience_count - State.ExperiencePool) < 1 || current_experience_count > State.ExperiencePool)
        {
            current_experience_count = State.ExperiencePool;
            text_experience_counter.text = current_experience_count.ToString("F0") + " XP";
            Invoke("EndExperienceCounter", 0.75f);
            state = null;
            return;
        }
    }

    private void EndExperienceCounter()
    {
        anim.speed = 1;
    }

    public void StartGivingExperience()
    {
        state = new StateDelegate(UpdateGivingExperience);
        // Same pause pattern as the count-up, but this step drains the counter into the heroes.
        anim.speed = 0;
    }

    private void UpdateGivingExperience()
    {
        if (finished_giving_experience)
        {
            return;
        }

        // The amount the counter drops this frame is what every hero item receives. At 60 fps
        // about 1/60 of what remains moves per frame.
        float old = current_experience_count;
        current_experience_count = Mathf.Lerp(current_experience_count, 0, Time.deltaTime * 1f);
        UpdatePlayerItem(Mathf.Abs(current_experience_count - old));
        text_experience_counter.text = current_experience_count.ToString("F0") + " XP";

        int temp = Mathf.FloorToInt(current_experience_count);
        float diff = current_experience_count;
        audio_time_since += Time.deltaTime;
        if (temp != audio_last_experience_count)
        {
            if (audio_time_since >= audio_min_delay || diff <= 10)
            {
                // Pitch falls 0.0075 per tick but stays between 0.75 and 5.
                audio_experience_pitch = Mathf.Clamp(audio_experience_pitch - 0.0075f, 0.75f, 5);
                State.AudioController.PlaySfxManualPitch(clip_experience_tick, audio_experience_pitch);
                audio_last_experience_count = temp;
                audio_time_since = 0;
            }
        }

        // Below 1 XP the counter snaps to 0. State is cleared before the Invoke, so this step
        // cannot run again during the 0.75 s wait.
        if (current_experience_count < 1)
        {
            current_experience_count = 0;
            text_experience_counter.text = current_experience_count.ToString("F0") + " XP";
            state = null;
            Invoke("EndGivingExperience", 0.75f);
            return;
        }
    }

    private void EndGivingExperience()
    {
        // Persists the ranks and experience changed during the drain, then zeroes the pool so a
        // later Start takes the early exit.
        finished_giving_experience = true;
        SaveManager save = new SaveManager();
        save.SaveGame(game_save);
        State.ExperiencePool = 0;

        foreach(script_hub_heroSelect m in State.Global.hub_heroSelectMenu)
        {
            m.UpdateUnlocks();
        }

        anim.speed = 1;

        // Popups queued globally during the round go after any rank-up popups added during the
        // drain. The global queue is replaced so none is shown twice.
        foreach(Popup p in State.QueuedPopups)
        {
            popups.Add(p);
        }
        State.QueuedPopups = new List<Popup>();

        // Items stay on screen for 3 seconds before they are destroyed.
        Invoke("DestroyPlayerItems", 3);

        State.AudioController.PlaySfxManualPitch(State.AudioController.clip_purchase_upgrade, 1.0f);
    }

    private void DestroyPlayerItems()
    {
        foreach(EndOfRoundPlayerItem item in player_items)
        {
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// Even ranks unlock a costume at index rank / 2 - 1: rank 2 unlocks costumes[0] and rank 10
    /// unlocks costumes[4]. A hero therefore needs five costumes to reach rank 10 here. Rank 10
    /// also adds a max-rank popup after the costume popup.
    /// </summary>
    public void HeroRankUp(EndOfRoundPlayerItem item)
    {
        game_save.heroRank[item.hero.heroID]++;
        item.LevelUp();

        int count = game_save.heroRank[item.hero.heroID];
        if(count % 2 == 0) //Unlocked a new costume
        {
            int index = Mathf.FloorToInt(count / 2f) - 1;
            int id = item.hero.costumes[index].costumeID;
            // costumeID indexes the save's costumeList, not the hero's own costumes array.
            game_save.costumeList[id] = true;

            AddPopup(new Popup(item.hero.name + " unlocked a new costume!", item.hero.costumes[index].sprite));

            if(count == 10)
            {
                AddPopup(new Popup(item.hero.name + " reached max rank!", item.hero.heroSprite));
            }
        }
    }

    /// <summary>
    /// Shows popups first in, first out, one per A press. When the list is empty it plays the close
    /// animation, resumes the Animator and stops polling.
    /// </summary>
    public void DisplayNextUnlock()
    {
        if(popups.Count() == 0)
        {
            anim.speed = 1;
            anim_popup.Play("Popup Close", -1, 0);
            state = null;
            return;
        }
        
        // While a popup is up, the Animator is paused and UpdatePopups checks the input each
        // frame.
        anim.speed = 0;
        state = new StateDelegate(UpdatePopups);
        Popup popup = popups[0];
        popups.RemoveAt(0);

        img_popup.sprite = popup.picture;
        text_popup.text = popup.message;

        anim_popup.Play("Popup", -1, 0);
        State.AudioController.PlaySfx(State.AudioController.clip_notice, false);
    }

    private void UpdatePopups()
    {
        if(State.InputController.universal_a_pressed)
        {
            DisplayNextUnlock();
        }
    }

    public void SelfDestroy()
    {
        // Clears the global blur that Start turned on.
        State.Blur = false;
        Destroy(gameObject);
    }

    /// <summary>
    /// Adds this frame's drained experience to each hero below rank 10. A hero ranks up when its
    /// cumulative experience reaches State.LevelUpRequirements at its current rank. Each hero ranks
    /// up at most once per frame, so a second threshold crossed in the same frame is caught on a
    /// later frame. Values are refreshed in a second pass so every item shows the save after all
    /// rank-ups.
    /// </summary>
    private void UpdatePlayerItem(float given_experience)
    {
        foreach(EndOfRoundPlayerItem player_item in player_items)
        {
            if(game_save.heroRank[player_item.hero.heroID] < 10)
            {
                game_save.heroExperience[player_item.hero.heroID] += given_experience;
                float current = game_save.heroExperience[player_item.hero.heroID];
                int rank = game_save.heroRank[player_item.hero.heroID];
                if(current >= State.LevelUpRequirements[rank])
                {
                    HeroRankUp(player_item);
                }
            }
        }

        foreach(EndOfRoundPlayerItem player_item in player_items)
        {
            player_item.UpdateValues(game_save);
        }
    }

    private void AddPopup(Popup popup)
    {
        popups.Add(popup);
    }

    /// <summary>
    /// One item per distinct hero, filled in Start and destroyed after the drain.
    /// </summary>
    private List<EndOfRoundPlayerItem> player_items = new List<EndOfRoundPlayerItem>();
    /// <summary>
    /// Popups waiting for DisplayNextUnlock, in display order.
    /// </summary>
    private List<Popup> popups = new List<Popup>();
}

/// <summary>
/// A message and picture pair shown in the end-of-round popup.
/// </summary>
public class Popup
{
    public string message;
    public Sprite picture;

    public Popup(string _message, Sprite _picture)
    {
        message = _message;
        picture = _picture;
    }
}
