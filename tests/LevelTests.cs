using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelStartPutsThePlayerOnASpawnPointWithTheHudFilled()
    {
        Play.Start("Level");
        Vector3[] spawns = Enumerable.Range(0, 5).Select(i => Play.Find("PlayerPos" + i).transform.position).ToArray();
        Assert.Contains(Play.Find("Player").transform.position, spawns);
        Assert.Equal("100", Play.Get<Text>("healthTxt").text);
        Assert.Equal("0", Play.Get<Text>("killsTxt").text);
        Assert.Equal("0", Play.Get<Text>("cashTxt").text);
        Assert.True(Play.Shown("GamePlayPanel"));
        Assert.False(Play.Shown("pausePanel") || Play.Shown("gameOverObj") || Play.Shown("okbutton") || Play.Shown("removeAdsPanel"));
    }
}
