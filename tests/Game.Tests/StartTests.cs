using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 1: start, title and character choice.</summary>
    public class StartTests : GameTest
    {
        [Fact]
        public void SplashFadesEachLogoInAndOutThenLoadsTheTitle()
        {
            Material[] logos = { new Material("LOGO_A"), new Material("LOGO_B"), new Material("LOGO_C") };
            Host.Register("SPLASH", () =>
            {
                GameObject camera = new GameObject("Main Camera");
                camera.AddComponent<Camera>();
                camera.AddComponent<test>();
                GameObject logo = new GameObject("LOGOS");
                logo.AddComponent<Renderer>();
                logo.AddComponent<LOGOS>().materials = logos;
            });
            Application.LoadLevel("SPLASH");
            Host.Step(0.02f);
            Assert.Equal(3.6f, GameObject.Find("Main Camera").camera.orthographicSize, 3);

            Host.Run(3.5f);
            Assert.Equal(1f, logos[0].color.a, 2);
            Host.Run(3f);
            Assert.Equal(0f, logos[0].color.a, 2);
            Host.Run(2f);
            Assert.True(logos[1].color.a > 0.5f);
            Assert.Equal("SPLASH", Application.loadedLevelName);
            Host.Run(8f);
            Assert.True(logos[2].color.a < 0.01f);
            Assert.Equal("TITLE_SCREEN", Application.loadedLevelName);
            AssertNoException();
        }
    }
}
