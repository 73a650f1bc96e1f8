/// <summary>
/// SaveManager appends this name directly to Application.persistentDataPath, so it must begin with
/// the slash that separates it from the folder.
/// </summary>
public static class FileLocations {
    public static string GameSave = "/gameSave.json";
}
