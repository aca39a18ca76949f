using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelSheetTests : EngineTest
{
    private const string Header = "Level,Wave,RailNum,EnemyNum,FriendlyNum,FriendlyPrespawnNum,E0,E1,E2,E3,F0,F1,BarrierNum,BarrierSpawnLeft,BarrierChance,B0,B1,BossType,NextWaveWait,NextSpawnWait,ArrowsLvl,Theme,ModdedNum,DynamitesNum\n";

    private const string Sheet = Header
        + "0,1,2,5,1,0,1,0,0,0,1,0,2,0.5,1,1,0,,3,1.5,0,Forest,0,1\n"
        + "0,2,3,7,2,1,0.5,0.5,0,0,1,0,1,0.25,1,1,0,,4,1.2,0,Forest,1,0\n"
        + "1,1,4,9,0,0,0,1,0,0,0,1,0,0,0,0,0,Boss,5,1,1,Ice,2,2\n";

    [Fact]
    public void SheetRowsBecomeTheWavesOfTheirLevel()
    {
        WaveData[] all = WaveParser.FromString(Sheet);
        Assert.Equal(3, all.Length);

        WaveData[] level1 = WaveParser.FromString(Sheet, 1);
        WaveData boss = Assert.Single(level1);
        Assert.Equal(4, boss.RailNum);
        Assert.Equal(9, boss.EnemyNum);
        Assert.Equal(1f, boss.EnemySlot1);
        Assert.Equal("Boss", boss.BossType);
        Assert.Equal("Ice", boss.Theme);
        Assert.Equal(2, boss.DynamitesNum);

        LevelData level0 = WaveParser.GetLevel(all, 0);
        Assert.Equal(new List<int> { 1, 2 }, level0.Waves.ConvertAll(w => w.Wave));
        Assert.Equal(1.2f, level0.Waves[1].NextSpawnWait);
        Assert.Equal(0.25f, level0.Waves[1].BarrierSpawnLeft);
    }

    [Fact]
    public void RowWithWrongColumnCountRejectsTheSheet()
    {
        string error = null;
        Application.LogCallback log = (text, stack, type) => error = type == LogType.Error ? text : error;
        Application.logMessageReceived += log;

        CSV csv = CSVParser.Parse(Header + "0,1,2,5,1,0,1,0,0,0,1,0,2,0.5,1,1,0,,3,1.5,0,Forest,0,1\n0,2,3\n");
        Application.logMessageReceived -= log;

        Assert.Null(csv);
        Assert.Equal("Wrong column number at row 3. Value: 3, Expected: 24", error);

        // A sheet that is rejected, empty or only a header has no waves.
        Assert.Empty(WaveParser.FromString(Header + "0,2,3\n", 0));
        Assert.Empty(WaveParser.FromString(Header));
        Assert.Null(CSVParser.Parse(""));
    }
}
