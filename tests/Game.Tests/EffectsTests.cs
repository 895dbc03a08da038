/*
 * Tests for sprite and material effects and for the outdoor creatures. The first test steps a
 * material blend both ways, then checks a blinking sign, a looping frame sequence, an alpha fade
 * and a distance fade. The second test triggers the robin and the snail by hand and follows their
 * sound parameters, animation and removal. The last test reads the shuffle bag's log output.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sprite and material effects, the creatures.</summary>
    public class EffectsTests : GameTest
    {
        [Fact]
        public void SignBlinksSequenceLoopsAndBlendsAndFadesChangeTheirMaterials()
        {
            // Kept in the test so its alpha can be read after ALPHA_FADE has faded it.
            Material faded = new Material("FADED");
            Host.Register("OUTSIDE_G&M", () =>
            {
                Scenes.SoundControl();
                GameObject sign = Scenes.Sprite("ART_SIGN", "Untagged", new Vector3(0, 1, 3));
                sign.AddComponent<ART_SIGN_SCRIPT>().artsign = sign;
                Scenes.Sound<FMODsound>("FMOD_SIGN", "OUTSIDE", "NEON_LIGHT");
                Sequence<pngseqmaster>("LOOP", 3);
                MATERIAL_BLEND pulse = Scenes.Sprite("BLEND", "Untagged", new Vector3(2, 1, 3)).AddComponent<MATERIAL_BLEND>();
                pulse.seconds = 0.5f;
                Scenes.Sprite("FADING", "Untagged", new Vector3(3, 1, 3)).AddComponent<ALPHA_FADE>().yep = faded;
                DISTANCE_FADE near = new GameObject("DISTANCE_FADE").AddComponent<DISTANCE_FADE>();
                near.fadecam = Scenes.Camera("CAM1").transform;
                near.fadeobj = new GameObject("FADE_OBJECT").transform;
                near.fadeobj.position = new Vector3(0, 8, 0);
                near.fademat = new Material("NEAR");
            });
            Application.LoadLevel("OUTSIDE_G&M");
            Host.Step(0.02f);
            MATERIAL_BLEND blend = GameObject.Find("BLEND").GetComponent<MATERIAL_BLEND>();
            // Each pass switches the blend on and runs 0.6 s, longer than its 0.5 s duration. The
            // first pass ends at _Blend 1 with hasgrown true, and the second goes back to 0 with
            // hasgrown false.
            foreach (float end in new[] { 1f, 0f })
            {
                blend.on = true;
                Host.Run(0.6f);
                Assert.Equal(end, blend.renderer.material.GetFloat("_Blend"));
                Assert.Equal(end == 1f, blend.hasgrown);
            }
            GameObject sign = GameObject.Find("ART_SIGN");
            // The sign's offset y must change within 1 s, while NEON_LIGHT is started at least
            // twice.
            float blink = sign.renderer.material.GetTextureOffset("_MainTex").y;
            Host.Run(1f);
            Assert.NotEqual(blink, sign.renderer.material.GetTextureOffset("_MainTex").y);
            Assert.True(Event("OUTSIDE", "NEON_LIGHT").startCount >= 2);

            HashSet<string> frames = new HashSet<string>();
            // Fifty 0.02 s steps cover 1 s. The set of frame names seen must be exactly the three
            // LOOP frames, so the sequence wraps and never shows anything else.
            for (int i = 0; i < 50; i++)
            {
                Host.Step(0.02f);
                frames.Add(GameObject.Find("LOOP").renderer.material.mainTexture.name);
            }
            Assert.Equal(new HashSet<string> { "LOOP/LOOP0000", "LOOP/LOOP0001", "LOOP/LOOP0002" }, frames);

            GameObject.Find("FADING").SendMessage("AlphaFade");
            Host.Run(0.5f);
            Assert.True(faded.color.a < 0.01f);
            // After 0.5 s the faded material's alpha is below 0.01, and the distance-fade
            // material's alpha is 0.5 to 3 decimals.
            Assert.Equal(0.5f, GameObject.Find("DISTANCE_FADE").GetComponent<DISTANCE_FADE>().fademat.color.a, 3);
            AssertNoException();
        }

        [Fact]
        public void RobinTakesOffWithItsSoundStagesAndTheSnailSingsAndLeaves()
        {
            Host.Register("OUTSIDE_APART", () =>
            {
                Scenes.SoundControl();
                GameObject player = Scenes.Sprite("PLAYER", "PLAYER", new Vector3(0, 1, 0));
                player.AddComponent<BoxCollider>();
                new GameObject("PLAYER_PARENT").tag = "PLAYER_PARENT";
                GameObject robin = Scenes.Sprite("ROBIN1", "Untagged", new Vector3(2, 1, 2));
                robin.AddComponent<BoxCollider>().isTrigger = true;
                robin.AddComponent<ROBIN1>();
                GameObject flight = new GameObject("FMOD_ROBIN1");
                flight.tag = "FMOD_ROBIN1";
                flight.AddComponent<Animation>().AddClip(new AnimationClip { length = 2 }, "FMOD_ROBIN1");
                FMODsound_robin sound = flight.AddComponent<FMODsound_robin>();
                sound.group = "OUTSIDE";
                sound.UseEvent = "BIRD";
                GameObject snail = Scenes.Sprite("SNAIL", "SNAIL", new Vector3(-5, 1, 1));
                snail.AddComponent<BoxCollider>().isTrigger = true;
                snail.AddComponent<SNAIL>();
                new GameObject("SNAIL_TEXT").tag = "SNAIL_TEXT";
                Scenes.Sound<FMODsound>("FMOD_SNAIL", "OUTSIDE", "SNAIL_SING");
            });
            Application.LoadLevel("OUTSIDE_APART");
            Host.Run(0.1f);
            Collider player = GameObject.FindWithTag("PLAYER").collider;
            FMOD.Event bird = Event("OUTSIDE", "BIRD");
            // BIRD_STATE starts at 0.5. After the robin's trigger and 1.5 s it reaches 2.5, and
            // the flight animation is playing.
            Assert.Equal(0.5f, Value(bird, "BIRD_STATE"));
            GameObject.Find("ROBIN1").SendMessage("OnTriggerEnter", player);
            Host.Run(1.5f);
            Assert.Equal(2.5f, Value(bird, "BIRD_STATE"));
            Assert.True(GameObject.Find("FMOD_ROBIN1").animation.isPlaying);
            Host.Run(1.5f);
            // After 1.5 s more the flight is marked as done and the robin is on layer 14.
            Assert.True(MASTER_CONTROL.robin1once);
            Assert.Equal(14, GameObject.Find("ROBIN1").layer);

            GameObject snail = GameObject.Find("SNAIL");
            snail.SendMessage("OnTriggerEnter", player);
            Host.Run(0.5f);
            FMOD.Event sing = Event("OUTSIDE", "SNAIL_SING");
            Assert.True(Playing(sing));
            // The snail starts at x = -5, so this requires it to have moved more than 0.2 to the
            // left while singing.
            Assert.True(MASTER_CONTROL.snailposition.x < -5.2f);
            Host.Run(3.5f);
            Assert.False(MASTER_CONTROL.snailexists);
            Assert.False(Playing(sing));
            // After 3.5 s more the snail is gone, its song has stopped and the object is
            // destroyed, which a Unity object shows by comparing as false.
            Assert.False(snail);
            AssertNoException();
        }

        [Fact]
        public void ShuffleBagDrawsItsFiveValuesWithoutRepeats()
        {
            Host.Register("OUTSIDE_G&M", () => new GameObject("SHUFFLE_BAG").AddComponent<SHUFFLE_BAG_CODE>());
            Application.LoadLevel("OUTSIDE_G&M");
            Host.Run(0.5f);
            // Sorting the logged "bingo" lines and comparing them with bingo1 to bingo5 requires
            // exactly five draws, each value once. The bag's arr1 must then be empty.
            string[] drawn = Host.log.Where(line => line.StartsWith("bingo")).ToArray();
            Assert.Equal(new[] { "bingo1", "bingo2", "bingo3", "bingo4", "bingo5" }, drawn.OrderBy(d => d).ToArray());
            Assert.Equal(0, GameObject.Find("SHUFFLE_BAG").GetComponent<SHUFFLE_BAG_CODE>().arr1.length);
            AssertNoException();
        }
    }
}
