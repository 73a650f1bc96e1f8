/*
 * Checks the save manager's startup handling. A first start writes a blank save with the current
 * version, hero 0 unlocked and all ranks at 1, and a saved game must survive Reset and a fresh
 * SaveManager. An unversioned save, or one older than LastVersionToResetSave, is replaced by the
 * blank one.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static UnityEngine.Engine;

public class SaveTests : GameTest
{
    [Fact]
    public void FirstStartWritesTheBlankSave_AndASavedGameIsKept()
    {
        var globals = MakeGlobals();
        var save = globals.saveManager.CurrentSave();
        Assert.Equal(State.Version, save.version);
        Assert.True(save.heroList[0]);
        Assert.All(save.heroRank, rank => Assert.Equal(1, rank));

        save.heroRank[0] = 3;
        globals.saveManager.SaveGame(save);
        // Reset and MakeGlobals start over while the save file written just above is kept, so the
        // fresh SaveManager must read rank 3.
        Reset();
        MakeGlobals();
        Assert.Equal(3, new SaveManager().CurrentSave().heroRank[0]);
    }

    [Theory]
    [InlineData("{\"heroRank\":[5,5]}")]
    [InlineData("{\"version\":0,\"heroRank\":[5,5]}")]
    public void ASaveWithoutVersionOrOlderThanTheResetIsReplaced(string old)
    {
        State.LastVersionToResetSave = 1;
        File.WriteAllText(saveFolder + FileLocations.GameSave, old);
        var globals = MakeGlobals();
        // Both old saves had ranks [5,5]. Getting back [1,1] shows they were discarded and not
        // merged.
        Assert.Equal(new[] { 1, 1 }, globals.saveManager.CurrentSave().heroRank);
    }
}
