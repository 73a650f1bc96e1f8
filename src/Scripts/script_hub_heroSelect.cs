/*
 * Per-player hero and costume picker. UpdateUnlocks builds a grid with one column per hero and
 * five rows, marking slots locked from the current save; it must run before any navigation call,
 * because the grid is created there. The Next and Previous methods move a wrapping cursor over the
 * grid and call UpdateSelection, which picks the selected slot, fills the preview images and
 * texts, and starts easing the rank bar. Select copies an unlocked choice into State.ActivePlayers
 * and global.playerInfo and clears this player's hub_heroSelectOpen flag.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;

public class script_hub_heroSelect : MonoBehaviour
{
    /// <summary>
    /// One grid cell: locked is set when either the hero or this costume is not unlocked, and
    /// heroLocked only when the hero itself is not, so the texts can tell the two cases apart.
    /// </summary>
    private class HeroSelectSlot
    {
        public CostumeType costume;
        public HeroType hero;

        public bool locked;
        public bool heroLocked;

        public int rank;
        public float experience;
    }

    /// <summary>
    /// Index into State.ActivePlayers, global.playerInfo and global.hub_heroSelectOpen.
    /// </summary>
    [SerializeField] private int playerID;

    [SerializeField] private Image img_selectedHero;
    [SerializeField] private Image img_nextHero;
    [SerializeField] private Image img_previousHero;

    [SerializeField] private Image img_nextCostume;
    [SerializeField] private Image img_previousCostume;

    [SerializeField] private Image img_previousCostumeHero;
    [SerializeField] private Image img_nextCostumeHero;

    [SerializeField] private Image img_selectedCostume;

    [SerializeField] private Image img_lockedImage;

    [SerializeField] private Image img_rankProgressBar;

    [SerializeField] private TextMeshProUGUI text_heroName;
    [SerializeField] private TextMeshProUGUI text_costumeName;
    [SerializeField] private TextMeshProUGUI text_rank;
    [SerializeField] private TextMeshProUGUI text_rankNumbers;
    [SerializeField] private Slider slider_rankProgress;

    Globals global;

    private HeroSelectSlot[,] heroSelectMap;
    private HeroSelectSlot selectedHero;

    Color color_black = new Color(.0f, .0f, .0f, 1f);
    Color color_white = new Color(1f, 1f, 1f, 1f);
    Color color_gray = new Color(.4f, .4f, .4f, 1f);

    /// <summary>
    /// Column (x) is the hero and row (y) the costume; both are stored as floats and cast to int
    /// when indexing.
    /// </summary>
    private Vector2 cursorPosition = new Vector2(0, 0);

    private float rankTargetValue;
    private float rankValue;

    void Start()
    {
        global = State.Global;
    }

    public void UpdateUnlocks()
    {
        HeroType[] heroList = Resources.LoadAll<HeroType>("Heroes");
        CostumeType[] costumeList = Resources.LoadAll<CostumeType>("Costumes");
        SaveManager saveManager = new SaveManager();
        GameSave save = saveManager.CurrentSave();

        int x = heroList.Length;
        // Five rows: the shared default costume in row 0, plus the first four entries of each
        // hero's costumes list, so each hero needs at least four entries there.
        int y = 5;

        heroSelectMap = new HeroSelectSlot[x, y];
        for (int xCount = 0; xCount < x; xCount++)
        {
            for (int yCount = 0; yCount < y; yCount++)
            {
                heroSelectMap[xCount, yCount] = new HeroSelectSlot();
            }
        }

        foreach (HeroType hero in heroList)
        {
            // heroID is used directly as the column index and as the index into the save arrays,
            // so IDs must run from 0 to heroList.Length - 1. Two heroes sharing an ID would write
            // to the same column and leave another column's hero unset.
            int heroID = hero.heroID;
            bool isHeroUnlocked = save.heroList[heroID];

            for (int yCount = 0; yCount < y; yCount++)
            {
                heroSelectMap[heroID, yCount].hero = hero;

                if (!isHeroUnlocked)
                {
                    heroSelectMap[heroID, yCount].locked = true;
                    heroSelectMap[heroID, yCount].heroLocked = true;
                }

                ///set rank
                heroSelectMap[heroID, yCount].rank = save.heroRank[heroID];
                heroSelectMap[heroID, yCount].experience = save.heroExperience[heroID];

                // Row 0 is costumeList[0], so it takes only the hero's lock; rows 1 to 4 are also
                // locked when their own costume is not unlocked in the save.
                if (yCount == 0)
                {
                    ///hero costume
                    heroSelectMap[heroID, yCount].costume = costumeList[0];
                }
                else
                {
                    CostumeType currentCostume = this.FindCostumeByID(costumeList, hero.costumes[yCount - 1].costumeID);
                    heroSelectMap[heroID, yCount].costume = currentCostume;

                    //check if cosume is unlocked
                    if (!save.costumeList[currentCostume.costumeID])
                    {
                        heroSelectMap[heroID, yCount].locked = true;
                    }
                }
            }
        }

        selectedHero = heroSelectMap[0, 0];
    }

    public void NextCostume()
    {
        // The cursor wraps: past the last row it returns to row 0, so row 4 plus one becomes 0.
        cursorPosition.y++;

        if (cursorPosition.y >= heroSelectMap.GetLength(1))
        {
            cursorPosition.y = 0;
        }

        this.UpdateSelection();
    }

    public void PreviousCostume()
    {
        cursorPosition.y--;

        if (cursorPosition.y < 0)
        {
            cursorPosition.y = heroSelectMap.GetLength(1) - 1;
        }

        this.UpdateSelection();
    }

    public void NextHero()
    {
        // Changing hero returns to row 0, the default costume, and moving past the last column
        // wraps to column 0.
        cursorPosition.x++;
        cursorPosition.y = 0;

        if (cursorPosition.x >= heroSelectMap.GetLength(0))
        {
            cursorPosition.x = 0;
        }

        this.UpdateSelection();
    }

    public void PreviousHero()
    {
        cursorPosition.x--;
        cursorPosition.y = 0;

        if (cursorPosition.x < 0)
        {
            cursorPosition.x = heroSelectMap.GetLength(0) - 1;
        }

        this.UpdateSelection();
    }

    public void Select()
    {
        // Locked slots are ignored, whether the hero is locked or only the costume.
        if (selectedHero.locked) return;

        State.ActivePlayers[playerID].hero = selectedHero.hero;
        State.ActivePlayers[playerID].costume = selectedHero.costume;

        global.playerInfo[playerID].hero = State.ActivePlayers[playerID].hero;
        global.playerInfo[playerID].costume = State.ActivePlayers[playerID].costume;

        // Marks this player's hero select as no longer open in the shared Globals state.
        global.hub_heroSelectOpen[playerID] = false;
    }

    public void UpdateSelection()
    {
        this.selectedHero = heroSelectMap[(int)cursorPosition.x, (int)cursorPosition.y];

        // Neighbour previews wrap the same way as the cursor. Hero neighbours show row 0 of the
        // adjacent column, and costume neighbours show the adjacent row of the current column.
        float nextCursorPosX = cursorPosition.x + 1;
        if (nextCursorPosX >= heroSelectMap.GetLength(0))
        {
            nextCursorPosX = 0;
        }
        HeroSelectSlot nextHero = heroSelectMap[(int)nextCursorPosX, 0];

        float previousCursorPosX = cursorPosition.x - 1;
        if (previousCursorPosX < 0)
        {
            previousCursorPosX = heroSelectMap.GetLength(0) - 1;
        }
        HeroSelectSlot previousHero = heroSelectMap[(int)previousCursorPosX, 0];


        float nextCostumePosY = cursorPosition.y + 1;
        if (nextCostumePosY >= heroSelectMap.GetLength(1))
        {
            nextCostumePosY = 0;
        }
        HeroSelectSlot nextCostume = heroSelectMap[(int)cursorPosition.x, (int)nextCostumePosY];

        float previousCostumePosY = cursorPosition.y - 1;
        if (previousCostumePosY < 0)
        {
            previousCostumePosY = heroSelectMap.GetLength(1) - 1;
        }
        HeroSelectSlot previousCostume = heroSelectMap[(int)cursorPosition.x, (int)previousCostumePosY];



        img_selectedHero.sprite = selectedHero.hero.heroSprite;
        img_selectedCostume.sprite = selectedHero.costume.sprite;

        img_lockedImage.enabled = selectedHero.locked;

        // Locked entries are tinted black so they show as silhouettes; unlocked ones are tinted
        // white, which leaves the sprite colours unchanged.
        img_selectedHero.color = selectedHero.locked ? color_black : color_white;
        img_selectedCostume.color = selectedHero.locked ? color_black : color_white;
        img_nextHero.sprite = nextHero.hero.heroSprite;
        img_nextHero.color = nextHero.locked ? color_black : color_white;
        img_nextCostume.sprite = nextHero.costume.sprite;
        img_nextCostume.color = nextHero.locked ? color_black : color_white;
        img_previousHero.sprite = previousHero.hero.heroSprite;
        img_previousHero.color = previousHero.locked ? color_black : color_white;
        img_previousCostume.sprite = previousHero.costume.sprite;
        img_previousCostume.color = previousHero.locked ? color_black : color_white;

        img_nextCostumeHero.sprite = nextCostume.hero.heroSprite;
        img_nextCostumeHero.color = nextCostume.locked ? color_black : color_white;
        img_nextCostume.sprite = nextCostume.costume.sprite;
        img_nextCostume.color = nextCostume.locked ? color_black : color_white;

        img_previousCostumeHero.sprite = previousCostume.hero.heroSprite;
        img_previousCostumeHero.color = previousCostume.locked ? color_black : color_white;
        img_previousCostume.sprite = previousCostume.costume.sprite;
        img_previousCostume.color = previousCostume.locked ? color_black : color_white;

        // The hero name is hidden only when the hero is locked; the costume name is hidden when
        // either the hero or the costume is locked.
        text_heroName.text = selectedHero.heroLocked ? "LOCKED" : selectedHero.hero.name;
        text_costumeName.text = selectedHero.locked ? "LOCKED" : selectedHero.costume.costumeName;

        text_rank.text = selectedHero.heroLocked ? "Hero Locked" : GetRank(selectedHero.rank); 

        float progress; 

        // Progress is measured within the current rank. rank must be between 1 and 10 so that rank
        // - 1 and rank both index the table. Example: with LevelUpRequirements[2] = 100 and [3] =
        // 250, rank 3 at 175 XP gives a span of 150 and currentXP 75, so the bar targets 0.5 and
        // the text reads 75/150.
        float previousLevelXP = State.LevelUpRequirements[selectedHero.rank - 1];   
        float currentLevelXP = State.LevelUpRequirements[Mathf.Clamp(selectedHero.rank, 1, 10)] - previousLevelXP;
        float currentXP = selectedHero.experience - previousLevelXP;
        progress = currentXP / currentLevelXP;

        // At rank 10 the bar is shown full and the number text is left empty.
        if (selectedHero.rank == 10)
        {
            progress = 1;
            currentXP = 1;
            currentLevelXP = 1;
        }
            

        text_rankNumbers.text = selectedHero.rank < 10 ? string.Format("{0}/{1}", (int)currentXP, (int)currentLevelXP) : "";

        img_rankProgressBar.color = Color.white;
        rankTargetValue = progress;
        UpdateRankBar();
    }

    void UpdateRankBar()
    {
        // Each pass moves rankValue by a fraction deltaTime * 5 of the remaining gap. Invoke with
        // zero delay runs it again on a later frame until the gap is at most 0.01.
        rankValue = Mathf.Lerp(rankValue, rankTargetValue, Time.deltaTime * 5);
        slider_rankProgress.value = rankValue;

        if (Mathf.Abs(rankTargetValue - rankValue) > .01f) 
            Invoke("UpdateRankBar", 0f);
    }

    /// <summary>
    /// Maps ranks 1 to 10 to display text; any other value yields an empty string.
    /// </summary>
    string GetRank(int rank)
    {
        string rankString = "";
        switch (rank)
        {
            case 1:
                rankString = "Rank I";
                break;

            case 2:
                rankString = "Rank II";
                break;

            case 3:
                rankString = "Rank III";
                break;

            case 4:
                rankString = "Rank IV";
                break;

            case 5:
                rankString = "Rank V";
                break;

            case 6:
                rankString = "Rank VI";
                break;

            case 7:
                rankString = "Rank VII";
                break;

            case 8:
                rankString = "Rank VIII";
                break;

            case 9:
                rankString = "Rank IX";
                break;

            case 10:
                rankString = "X";
                break;
        }

        return rankString;
    }

    /// <summary>
    /// Linear search by costumeID; returns costumeList[0] when no costume matches.
    /// </summary>
    CostumeType FindCostumeByID(CostumeType[] costumeList, int id)
    {
        foreach (CostumeType costume in costumeList)
        {
            if (costume.costumeID == id) return costume;
        }
        return costumeList[0];
    }
}
