/*
 * Checks two lookup tables: which tothem holds a level index, tested across the last emerald level
 * and the first castle level, and the play grid's tree sprites.
 */
using System.Linq;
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

    [Fact]
    public void TwoByTwoTreesAreEnv12ToEnv15EachAlsoFlipped()
    {
        var trees = Assets.Game.Scenes.Play.Tools.GridTextureHelper.EnviromentsTree2x2;
        Assert.Equal(new[] { "Env12", "Env13", "Env14", "Env15" }, trees.Select(t => t.Sprite.name).Distinct().OrderBy(n => n));
        // Four of the 2x2 tree entries are turned 180 degrees about Y.
        Assert.Equal(4, trees.Count(t => t.RotateY == 180));
        Assert.Equal(24, Assets.Game.Scenes.Play.Tools.GridTextureHelper.EnviromentsTree.Length);
    }
}
