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
}
