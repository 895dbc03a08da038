/*
 * Tests for the main gallery and the installation, ending with the credits. The gallery test sits
 * on each of five benches in turn to show its painting, checks that only the fifth jams the door
 * and brings the janitor, then drives the janitor by messages. The installation test pulls the
 * lever, follows the beams and teleport sequences into END_CREDITS, drives the end-credits player
 * by messages, and waits for the title screen. Text depends on an object tagged TEXT_CONTROL
 * already being in the scene.
 */
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The gallery, the installation and the ending.</summary>
    public class GalleryTests : GameTest
    {
        /// <summary>
        /// The bench order matters: bench i shows painting ART_(2i), and only the fifth visit jams
        /// the door.
        /// </summary>
        static readonly string[] Benches = { "BENCH_UP_DALI", "BENCH_DOWN_PICASSO", "BENCH_LEFT_POLLOCK", "BENCH_DOWN_STARRY", "BENCH_UP_WARHOL" };

        static GameObject[] Sprites(string name, int count)
        {
            // Creates count sprites named name0, name1 and so on, at x = i - 6 and z = 3. For
            // example, 13 rooms span x = -6 to 6.
            return Enumerable.Range(0, count).Select(i => Scenes.Sprite(name + i, "Untagged", new Vector3(i - 6, 1, 3))).ToArray();
        }

        static TEXT_CONTROL Text(string name)
        {
            // Parents the new text target under the tagged TEXT_CONTROL object, so that object
            // must be created before the first call.
            GameObject spot = new GameObject(name);
            spot.transform.parent = GameObject.FindWithTag("TEXT_CONTROL").transform;
            return spot.AddComponent<TEXT_CONTROL>();
        }

        [Fact]
        public void FivePaintingsSeenFromTheirBenchesJamTheDoorAndBringTheJanitorButFourDoNot()
        {
            Host.Register("MAIN_GALLERY", () =>
            {
                Walkable(new Vector3(0, 1, 0));
                new GameObject("TEXT_CONTROL").tag = "TEXT_CONTROL";
                Scenes.Sprite("CART_PLACEHOLDER", "CART_PLACEHOLDER", Vector3.zero);
                Scenes.Sprite("JANITOR_PLACEHOLDER", "JANITOR_PLACEHOLDER", Vector3.zero);
                foreach (string bench in Benches)
                {
                    GameObject seat = Trigger(bench, "Untagged", Vector3.zero);
                    seat.AddComponent<BENCH_PLAYER_SWAP>().bench = seat;
                }
                FULLSCREEN_ART art = new GameObject("FULLSCREEN_ART").AddComponent<FULLSCREEN_ART>();
                art.turworldnoff = Sprites("ROOM_", 13);
                art.turnarton = Sprites("ART_", 10);
                // Paintings start hidden so the test can see each one switched on from its bench.
                foreach (GameObject painting in art.turnarton) painting.renderer.enabled = false;
                art.pollocktarget = Text("POLLOCK_TEXT");
                art.warholtarget = Text("WARHOL");
                art.doorjammedtarget = Text("DOOR_JAM_TEXT");
                art.janitor_prefab = Host.Prefab("JANITOR", janitor =>
                {
                    janitor.tag = "JANITOR";
                    janitor.AddComponent<Renderer>().material = new Material("JANITOR");
                    janitor.AddComponent<Animation>().clip = new AnimationClip { name = "JANITOR_MAIN_GALLERY", length = 10 };
                    janitor.AddComponent<JANITOR_MAIN_GALLERY>();
                });
                FMODsound_DALI dali = new GameObject("DALI").AddComponent<FMODsound_DALI>();
                dali.group = "GALLERY";
                dali.UseEvent = "DALI";
            });
            Application.LoadLevel("MAIN_GALLERY");
            Host.Step(0.02f);
            // Before each bench the door must still be free, so four benches never jam it. Sitting
            // and pressing Jump shows ART_(2i) and hides ROOM_0. After 4.5 s more the painting is
            // hidden again before the player leaves.
            for (int i = 0; i < Benches.Length; i++)
            {
                Assert.False(MASTER_CONTROL.maindoorjammed);
                Cross(Benches[i], "OnTriggerEnter");
                Host.Press("Jump");
                Host.Run(1f);
                Assert.True(GameObject.Find("ART_" + 2 * i).renderer.enabled);
                Assert.False(GameObject.Find("ROOM_0").renderer.enabled);
                // DALI plays only for the first bench, and it must have stopped once all five are
                // done.
                if (i == 0) Assert.True(Playing(Event("GALLERY", "DALI")));
                Host.Run(4.5f);
                Assert.False(GameObject.Find("ART_" + 2 * i).renderer.enabled);
                Cross(Benches[i], "OnTriggerExit");
            }
            Assert.True(MASTER_CONTROL.maindoorjammed);
            Assert.False(Playing(Event("GALLERY", "DALI")));
            // The janitor appears 2.5 s after the fifth painting.
            Host.Run(2.5f);
            GameObject janitor = GameObject.FindWithTag("JANITOR");
            Assert.Equal("JANITOR", janitor.name);
            Assert.True(MASTER_CONTROL.janitor_exists);
            // Without a cart and heading left, the janitor moves about 1.5 to the left in 1 s, to
            // 1 decimal.
            janitor.SendMessage("JanitorCondition", "NOCART");
            janitor.SendMessage("Direction", "LEFT");
            float x = janitor.transform.position.x;
            Host.Run(1f);
            Assert.Equal(-1.5f, janitor.transform.position.x - x, 1);
            // The end message leaves the cart in the hall and removes the janitor one step later.
            janitor.SendMessage("JanEnd", "END");
            Host.Step(0.02f);
            Assert.True(MASTER_CONTROL.cart_in_hall);
            Assert.False(MASTER_CONTROL.janitor_exists);
            AssertNoException();
        }

        [Fact]
        public void InstallationLeverBeamsAndSequencesLeadToTheCreditsThenTheTitle()
        {
            Scenes.Register();
            Host.Register("JANITOR_INSTALLATION", () =>
            {
                Walkable(new Vector3(0, 1, 1.5f));
                GameObject png = new GameObject("PNG_OBJECTS");
                // The teleport sequences are children of PNG_OBJECTS, which starts inactive.
                // GameObject.Find can only reach TELEPORT_A after the installation activates that
                // group.
                Sequence<PNG_SEQ_A>("TELEPORT_A", 20).transform.parent = png.transform;
                Sequence<PNG_SEQ_B>("TELEPORT_B", 20).transform.parent = png.transform;
                png.SetActive(false);
                INSTALLATION_MASTER master = new GameObject("INSTALLATION_MASTER").AddComponent<INSTALLATION_MASTER>();
                master.PNG_objects = png;
                master.NONE_PNG_objects = new GameObject("NONE_PNG_OBJECTS");
                Scenes.Sprite("LEVER", "Untagged", new Vector3(1, 1, 1)).AddComponent<JANITOR_LEVER_POS>();
                Scenes.Sprite("MAGIC_BEAMS_B_L", "Untagged", new Vector3(0, 1, 0)).AddComponent<MAGIC_BEAM>();
                foreach (string sound in new[] { "BEAMS", "TELEPORT" }) Scenes.Sound<FMODsound>(sound, "INSTALLATION", sound);
            });
            Host.Register("END_CREDITS", () =>
            {
                Scenes.SoundControl();
                Scenes.Camera("CAM1");
                Sequence<TH_PNG_SEQ>("BEAM_DOWN", 10);
                GameObject milk = Scenes.Sprite("MILK", "Untagged", new Vector3(1, 1, 1));
                milk.renderer.enabled = false;
                GameObject player = Scenes.Sprite("PLAYER_END", "Untagged", new Vector3(0, 1, 1));
                player.renderer.enabled = false;
                player.AddComponent<Animation>().AddClip(new AnimationClip { length = 6 }, "END_CREDITS");
                player.AddComponent<PLAYER_END_CREDITS>().milk = milk;
                Scenes.Sprite("CREDITS", "Untagged", new Vector3(0, 2, 0)).AddComponent<CREDITS_ROLL>();
                Scenes.Sprite("KITCHEN_TABLE", "Untagged", new Vector3(1, 1, 1)).AddComponent<KITCHEN_TABLE>();
                Scenes.Sound<FMODsound>("END_MUSIC", "END", "END_CREDITS_MUS");
            });
            // Set before loading because the installation is only expected to start once the
            // conversation is over.
            MASTER_CONTROL.conversation_over = true;
            Application.LoadLevel("JANITOR_INSTALLATION");
            Host.Step(0.02f);
            Host.Press("Jump");
            Host.Run(4f);
            Assert.True(INSTALLATION_MASTER.startinstallation);
            // Four seconds after Jump the installation has started. The player stands at the
            // beam's x and z at height 1.01, the lever's offset y is 0, and the beams are on with
            // their sound playing.
            Assert.Equal(new Vector3(0, 1.01f, 0), GameObject.FindWithTag("PLAYER").transform.position);
            Assert.Equal(0f, GameObject.Find("LEVER").renderer.material.GetTextureOffset("_MainTex").y);
            Assert.True(MAGIC_BEAM.beaming);
            Assert.True(Playing(Event("INSTALLATION", "BEAMS")));
            // After 2.2 s more the beams' sound has given way to the teleport sound and
            // NONE_PNG_OBJECTS is gone. Within 0.3 s after that, TELEPORT_A's frame must change.
            Host.Run(2.2f);
            Assert.False(Playing(Event("INSTALLATION", "BEAMS")));
            Assert.True(Playing(Event("INSTALLATION", "TELEPORT")));
            Assert.Null(GameObject.Find("NONE_PNG_OBJECTS"));
            string first = GameObject.Find("TELEPORT_A").renderer.material.mainTexture.name;
            Host.Run(0.3f);
            Assert.NotEqual(first, GameObject.Find("TELEPORT_A").renderer.material.mainTexture.name);
            Host.Run(4f);
            Assert.Equal("END_CREDITS", Application.loadedLevelName);

            Host.Run(4f);
            // The end player was built hidden. After 4 s in END_CREDITS its animation is playing
            // and it is visible.
            GameObject end = GameObject.Find("PLAYER_END");
            Assert.True(end.animation.isPlaying);
            Assert.True(end.renderer.enabled);
            // These messages stand in for the end-credits animation's events: direction, milk swap
            // and player removal. Two seconds later the milk is shown and the credits roll.
            end.SendMessage("Direction", "RIGHT");
            end.SendMessage("milkswap", "SWAP");
            end.SendMessage("playerdestroy", "KILL");
            Host.Run(2f);
            Assert.True(GameObject.Find("MILK").renderer.enabled);
            Assert.True(CREDITS_ROLL.roll);
            Assert.True(GameObject.Find("CREDITS").renderer.material.GetTextureOffset("_MainTex").y < 1);
            // The kitchen table's offset y must be 0.5 or 0.25.
            Assert.Contains(GameObject.Find("KITCHEN_TABLE").renderer.material.GetTextureOffset("_MainTex").y, new[] { 0.5f, 0.25f });
            // After 73 s more the credits give way to the title screen.
            Host.Run(73f);
            Assert.Equal("TITLE_SCREEN", Application.loadedLevelName);
            AssertNoException();
        }
    }
}
