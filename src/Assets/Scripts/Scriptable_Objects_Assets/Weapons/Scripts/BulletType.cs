/*
 * Bullet asset: its prefab, optional sets of sprite or other materials to pick from, and whether
 * the sprite fades.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Bullet Type")]
public class BulletType : ScriptableObject
{
    public GameObject bulletObject;

    [Header("Multiple Sprites")]
    public bool multipleSprites;
    public Material[] spriteOptions;
    
    [Header("Multiple Materials")]
    public bool multipleMaterials;
    public Material[] materialOptions;

    [Header("Behavior")]
    public bool fadeSprite;
}
