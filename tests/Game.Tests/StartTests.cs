/*
 * Tests that play the start sequence through the game's real registered scenes: logo fades, the
 * title screen, the character choice and the global keys. The constructor registers every scene,
 * loads Scenes.First and takes one 0.02 second step. Each test then advances time and presses
 * inputs in a fixed order, and its timings are cumulative from that first step.
 */
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Start, title and character choice, through the start program's scenes.</summary>
    public class StartTests : GameTest
    {
        public StartTests()
        {
            Scenes.Register();
            Application.LoadLevel(Scenes.First);
            Host.Step(0.02f);
        }

        static Material Logo
        {
            // Reads the material of the LOGOS object afresh on each access, so name and alpha
            // checks see the current logo.
            get { return GameObject.Find("LOGOS").renderer.material; }
        }

        [Fact]
        public void LogosFadeThenTheTitleTakesTheChoiceAndLoadsTheApartment()
        {
            // The camera's orthographic size is compared to three decimal places.
            Assert.Equal(3.6f, GameObject.Find("Main Camera").camera.orthographicSize, 3);
            Host.Run(3.5f);
            Assert.Equal("LOGO_1", Logo.name);
            Assert.Equal(1f, Logo.color.a, 2);
            Host.Run(3f);
            Assert.Equal("LOGO_2", Logo.name);
            Host.Run(10f);
            Assert.Equal("TITLE_SCREEN", Application.loadedLevelName);
            Assert.True(CueActive(19));

            Material pressStart = GameObject.Find("PRESS_START").renderer.material;
            float first = pressStart.GetTextureOffset("_MainTex").y;
            Host.Run(1f);
            // The PRESS_START texture's vertical offset changes within one second, so its texture
            // is animated.
            Assert.NotEqual(first, pressStart.GetTextureOffset("_MainTex").y);

            Host.Run(2f);
            Host.SetAxis("Horizontal", 1);
            Host.Step(0.02f);
            // Pushing the horizontal axis to 1 changes the selection to PLAYER.
            Assert.Equal("PLAYER", MASTER_CONTROL.player_select);
            Host.Press("Jump");
            Host.Run(2.3f);
            // 2.3 seconds after Jump the title cue 19 has stopped, and the apartment has loaded
            // half a second later.
            Assert.False(CueActive(19));
            Host.Run(0.5f);
            Assert.Equal("APARTMENT", Application.loadedLevelName);
            Host.Run(1f);
            Assert.True(GameObject.FindWithTag("PLAYER").transform.position.x > 2);
            AssertNoException();
        }

        [Fact]
        public void BananaEndingReturnsToATitleWhoseMusicStillPlays()
        {
            Host.Run(20f);
            Host.Press("Jump");
            Host.Run(3f);
            // Jump is pressed with no horizontal input, and the selection is BANANA. Only a
            // BANANA-tagged object is spawned, with no PLAYER.
            Assert.Equal("BANANA", MASTER_CONTROL.player_select);
            Assert.NotNull(GameObject.FindWithTag("BANANA"));
            Assert.Null(GameObject.FindWithTag("PLAYER"));
            Host.Run(14.5f);
            Assert.Equal("TITLE_SCREEN", Application.loadedLevelName);
            Assert.True(CueActive(19));
            // Returning to the title must start cue 19 again without logging any line that starts
            // with "FMOD error".
            Assert.DoesNotContain(Host.log, line => line.StartsWith("FMOD error"));
            AssertNoException();
        }

        [Fact]
        public void FTogglesFullScreenAndEscapeQuits()
        {
            // The run stops at 17 seconds, before the keys are tested.
            Host.Run(17f);
            Host.Press("f");
            Host.Step(0.02f);
            Assert.True(Screen.fullScreen);
            Host.Press("f");
            Host.Step(0.02f);
            Assert.False(Screen.fullScreen);
            Assert.False(Host.quit);
            Host.Press("escape");
            Host.Step(0.02f);
            Assert.True(Host.quit);
        }
    }
}
