using Assets.Game.Enums;
using Assets.Game.Tools;
using Xunit;

public class ToolsTests
{
    [Theory]
    [InlineData(239, TothemType.Tothem4Emerald)]
    [InlineData(240, TothemType.Castle)]
    public void FromLevelIndexGivesTheTothemHoldingTheLevel(int levelIndex, TothemType tothem)
    {
        Assert.Equal(tothem, TothemTypeStatics.FromLevelIndex(levelIndex));
    }
}
