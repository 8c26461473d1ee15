using Xunit;

namespace Classroom
{
    public class StartTests
    {
        /// <summary>
        /// The standalone player starts from OBRORIO_StartIEM in PlayerMode and steps through its
        /// lesson list (DalsaLia) with OBRORIO_SceneManager.OBRORIO_LoadScenes, through the eye fade
        /// and the loading scene.
        /// </summary>
        [Fact]
        public void PlayerModeStepsThroughItsLessonList()
        {
            using Side player = new Side("player");
            player.Call("Device.Settings", Side.FreePort(), "00-00-00-00-00-05");
            player.Call("Room.Start", "PlayerMode");
            Assert.Equal("PlayerMode", player.Get<string>("Look.Role"));
            Assert.True(player.Get<bool>("Look.StartDone"));

            Assert.True(Side.Until(() => player.Get<string>("Look.ActiveScene") == "Lesson1", 10000, player));
            player.Call("Act.NextScene");
            Assert.True(Side.Until(() => player.Get<string>("Look.ActiveScene") == "Lesson2", 10000, player));
        }
    }
}
