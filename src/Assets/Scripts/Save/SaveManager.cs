/*
 * In Awake, loads the bundled template save from streaming assets, stamps it with the current
 * version and stores it as State.BlankSave. It then writes that blank save over the player's save
 * file if the file is missing, lacks the text "version", or has a version below
 * State.LastVersionToResetSave. CurrentSave and SaveGame read and write that same persistent file
 * as JSON.
 */
using System.IO;
using UnityEngine;

public class SaveManager: MonoBehaviour
{
    private void Awake()
    {
        string dataAsJson = File.ReadAllText(Application.streamingAssetsPath + "/gameSave.json");
        GameSave blankSave = JsonUtility.FromJson<GameSave>(dataAsJson);
        // Stamping the template means a freshly written save carries State.Version, so the version
        // check keeps it on the next start.
        blankSave.version = State.Version;
        State.BlankSave = blankSave;

        if (!File.Exists(Application.persistentDataPath + FileLocations.GameSave))
        {
            Debug.Log("Creating Game Save File");
            string dataAsJsonB = JsonUtility.ToJson(State.BlankSave);
            File.WriteAllText(Application.persistentDataPath + FileLocations.GameSave, dataAsJsonB);
        }
        else if (!File.ReadAllText(Application.persistentDataPath + FileLocations.GameSave).Contains("version"))
        {
            Debug.Log("No Version. Creating Save File");
            string dataAsJsonB = JsonUtility.ToJson(State.BlankSave);
            File.WriteAllText(Application.persistentDataPath + FileLocations.GameSave, dataAsJsonB);
        }
        else if (JsonUtility.FromJson<GameSave>(File.ReadAllText(Application.persistentDataPath + FileLocations.GameSave)).version < State.LastVersionToResetSave) {
            Debug.Log("Game save is incompatible. Resetting now");
            string dataAsJsonB = JsonUtility.ToJson(State.BlankSave);
            File.WriteAllText(Application.persistentDataPath + FileLocations.GameSave, dataAsJsonB);
        }
    }

    public GameSave CurrentSave () {
        // Each call reads and parses the file again and returns a new object, so changes to it
        // last only if it is passed back to SaveGame.
        string dataAsJson = File.ReadAllText(Application.persistentDataPath + FileLocations.GameSave);
        return JsonUtility.FromJson<GameSave>(dataAsJson);
    }

    public void SaveGame(GameSave gameSave) {
        string dataAsJson = JsonUtility.ToJson(gameSave);
        File.WriteAllText(Application.persistentDataPath + FileLocations.GameSave, dataAsJson);
    }

}
