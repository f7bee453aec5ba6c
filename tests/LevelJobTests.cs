using System.Linq;
using IxroLia;
using Xunit;

namespace Tests
{
    // J3/J4/J5/J32: play a level, prepare and boosters, lives, tutorials.
    public class LevelJobTests
    {
        const string Cells = "UICamera/UICanvas/GamePlayPanel/GamePlay/Cells/CellItem(Clone)";
        const string Force = "UICamera/Tutorial/TutorialPanel/TutorialForcePart(Clone)";

        /// <summary>Input lines that take a new user through level 1 to a win; afterwards the same data dir enters the main hall.</summary>
        // Level 1 (make_data.py) holds one yellow pair a row; cell n is y*7+x. The taps go from the top
        // row down, so the refill never moves a pair still to be tapped. The forced tutorials (level 1,
        // the level-pass red envelope) move the buttons they point at under the tutorial layer.
        public static readonly string[] WinFirstLevel =
        {
            "wait 8", "tap " + Cells + "[44]/Render", "wait 2", "tap " + Force + "/receiveImage",
            "wait 1", "tap " + Cells + "[35]/Render", "wait 1", "tap " + Cells + "[33]/Render",
            "wait 1", "tap " + Cells + "[24]/Render", "wait 1", "tap " + Cells + "[14]/Render",
            "wait 3", "tap UICamera/UICanvas/GamePlayPanel/UILayer/SkipPanel",
            "wait 6", "tap " + Force + "/goalParent/openBtn", "wait 2", "tap " + Force + "/goalParent/closeBtn",
            "wait 1.5", "tap " + Force + "/goalParent/sureBtn", "wait 4",
        };

        [Fact]
        public void ShippedLevelThreeParsesThroughSceneDataIntoItsCellsAndGoals()
        {
            var scene = new SceneData();
            scene.LoadLevel(3, true);
            Assert.Equal((7, 7, 25), (scene.width, scene.height, scene.moveCount));
            Assert.Equal(new[] { 800, 1600, 2400 }, scene.stars);
            var goal = Assert.Single(scene.goalDatas);
            Assert.Equal(((int)ItemType.Crate, 14), (goal.GetInt(0), goal.GetInt(1)));
            // Cells run from the bottom row up: two rows of crates under five rows of colours.
            int[] tiles = scene.cellDatas.Select(c => c.GetXData(0).GetInt(0)).ToArray();
            Assert.Equal(49, tiles.Length);
            Assert.All(tiles.Take(14), t => Assert.Equal(31, t));
            Assert.Equal(new[] { 1, 1, 2, 2, 3, 3, 4 }, tiles.Skip(14).Take(7));
        }

        [Fact]
        public void J3_NewUserWinsLevelOneByTapsAndReturnsToTheHall()
        {
            using var server = new GameServer();
            string dir = GameRun.NewDataDir();
            string output = GameRun.Play(dir, server, WinFirstLevel);
            Assert.Contains("tutorialType=Level", output);
            Assert.Contains("statu=Completed", output);
            Assert.Contains("goal=SolidColor1:10;", output);
            Assert.Contains("Level2Stage OnEnterStage", output);
            Assert.DoesNotContain("tap: ", output);
            // Restarted, the same user enters the main hall, whose level button shows level 2.
            string again = GameRun.Play(dir, server, "wait 7", "show UICamera/UICanvas/MainPanel/HomePanel/LevelButton");
            Assert.Contains("levelBtn [menu_play]", again);
            Assert.Contains("GameObject [hud_txt_02]", again);
        }
    }
}
