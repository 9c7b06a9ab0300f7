/*
 * Sets progress values on GlobalModel, saves them with DataSave.SaveData, and checks that the
 * PlayerPrefs file holds each one as a key=value line.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void SaveDataWritesProgressToPlayerPrefsFile()
    {
        GlobalModel.coinCount = 12;
        GlobalModel.diamond = 3;
        GlobalModel.highGrade = 900;
        GlobalModel.playerClothses = "Player2";
        DataSave.SaveData();
        string[] lines = File.ReadAllLines(UnityEngine.PlayerPrefs.path);
        Assert.Contains("coinCount=12", lines);
        Assert.Contains("diamond=3", lines);
        Assert.Contains("highGrade=900", lines);
        Assert.Contains("playerClothses=Player2", lines);
    }
}
