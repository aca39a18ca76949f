using Xunit;

public class ObservableTests : EngineTest
{
    [Fact]
    public void ShuffledValueReadsBackWhateverItsBits()
    {
        ObservableI32 gold = new ObservableI32("Gold", 0, null);
        foreach (int value in new[] { 0, 1, -1, 123456789, int.MinValue, int.MaxValue })
        {
            gold.Value = value;
            Assert.Equal(value, gold.Value);
        }
    }

    [Fact]
    public void SavedSettingsLoadBackIntoNewObservables()
    {
        GlobalSettings saved = new GlobalSettings();
        saved.SoundVolume.Value = 40;
        saved.MusicMuted.Value = true;
        saved.Save();

        GlobalSettings loaded = new GlobalSettings();
        Assert.Equal(100, loaded.SoundVolume.Value);
        loaded.Load();

        Assert.Equal(40, loaded.SoundVolume.Value);
        Assert.True(loaded.MusicMuted.Value);
        Assert.False(loaded.SoundMuted.Value);
    }
}
