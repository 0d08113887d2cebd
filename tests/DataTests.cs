/*
 * Checks that a GameDataReader added to a fresh GameObject has already read the shipped data,
 * since nothing runs between AddComponent and the checks: one season with three series of 15, 5
 * and 15 levels, the first level's number and gun, and the two gun categories. It then parses a
 * hand-built level under a comma-decimal culture. The assembly attribute runs test classes one at
 * a time because they share the static engine.
 */
using System.Globalization;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
    [Fact]
    public void GameDataReaderLoadsTheShippedSeasonsAndGuns()
    {
        Engine.Reset();
        GameDataReader reader = new GameObject("GameData").AddComponent<GameDataReader>();

        GameDataReader.Seasons season = reader.AllSeason.Single();
        Assert.Equal("Glasgow", season.Name);
        Assert.Equal(new[] { "Primary", "Daily", "Support" }, season.listOfSeries.Select(s => s.Name));
        Assert.Equal(new[] { 15, 5, 15 }, season.listOfSeries.Select(s => s.listOfLevels.Count));
        GameDataReader.Levels first = season.getSeriesWithID(0).getLevelsWithId(0);
        Assert.Equal(1, first.levelNo);
        Assert.Equal("MP5", first.Gun);
        Assert.Equal(new[] { "Rifle", "Sniper" }, reader.AllGuns.Select(g => g.Name));
        Assert.Contains(reader.AllGuns[0].listOfGuns, g => g.Name == "MP5" && g.PriceType == "cash");

        // A level time with a dot decimal reads the same on a device with a comma separator.
        CultureInfo device = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            XmlDocument level = new XmlDocument();
            level.LoadXml("<Level><number>1</number><time>90.5</time></Level>");
            Assert.Equal(90.5f, new GameDataReader.Levels(level.DocumentElement).LevelTime);
        }
        finally
        {
            // Restored in finally so a failed assertion cannot leave the German culture on this
            // thread for later tests.
            CultureInfo.CurrentCulture = device;
        }
    }
}
