/*
 * Save data that SaveManager converts to and from JSON with JsonUtility; version decides whether
 * an older save gets reset.
 */
using UnityEngine;

public class GameSave
{
    public int version; 
    public bool[] mapsUnlocked;
    public bool[] introCutscenePlayed;
    public bool[] exitCutscenePlayed;
    public float[] heroExperience;
    public int[] heroRank;
    public bool[] heroList;
    public bool[] costumeList;
}
