using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void StartUpLoadsTheMenuAndShowsTheProfile()
        {
            StartGame();
            Wait(1);
            Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.False(Host.Click("btnStore"));
            Wait(5);
            string header = Show(MenuScene.HEADER);
            Assert.Contains("lblCash: 5,000", header);
            Assert.Contains("lblGeld: 5", header);
            Assert.Contains("lblLVL:  LVL 1", header);
            Assert.True(Host.Click("btnStore"));
        }
    }
}
