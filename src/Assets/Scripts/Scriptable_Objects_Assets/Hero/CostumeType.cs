/*
 * Costume asset. forHero uses the same numbering as HeroType.heroID, and costumeID is the index
 * EndOfRound sets in the save's costumeList when the costume unlocks.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Costume")]
public class CostumeType : ScriptableObject
{
    public bool active;
    [Tooltip("0:Bandoleer\n1:Bipod\n2:Match Grade\n3:Slamfire\n4:Swage\n5:Gwab\n6:X-Ring\n7:DJ Cracky\n8:Bill\n9:Sewer Rat\n10:Santiago\n11:Doglock\n12:Mr. Soviet\n13:Packin Penguin")]
    public int forHero;
    public int costumeID;
    public string costumeName;
    public Sprite sprite;
    public Material front, back;
}
