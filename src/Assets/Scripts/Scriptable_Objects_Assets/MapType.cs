/*
 * Map asset: display name, scene name, description, map and planet IDs, planet and cursor
 * orientation, and thumbnail.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Map Type")]
public class MapType : ScriptableObject
{
    public string mapName;
    public string mapSceneName;
    public string mapDescription;
    public int mapID;
    public int planetID;

    public Quaternion planetRotation;
    public Vector3 cursorRotation;

    public Sprite thumbnail;
}
