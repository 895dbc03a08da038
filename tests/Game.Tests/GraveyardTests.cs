/*
 * Tests the graveyard scene. Graveyard registers two scene builders: one assembles the full
 * graveyard (seven cameras, the player with tile counters, FMOD sounds, the tile master with its
 * three tile prefabs and the magic-grave prefab, rain and camera pull-back controllers), and the
 * other, OUTSIDE_G&M, holds only the grave seed. The prefab builders nest: the magic grave carries
 * the robin, the robin carries the falling ticket, and the falling ticket carries the ticket
 * itself. The first test moves the player and checks that the 5 by 5 block of named tiles follows
 * it and that a rebuilt tile shows the same graves. The second test loads the seed scene first,
 * then follows the player through rain, heartbeat, flowers, robin and picking up the ticket.
 */
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The graveyard.</summary>
    public class GraveyardTests : GameTest
    {
        /// <summary>
        /// Returns count materials named name0 up to name(count-1). For example,
        /// Materials("GRASS_", 8) gives GRASS_0 through GRASS_7. The distinct names let the tests
        /// compare textures by name.
        /// </summary>
        static Material[] Materials(string name, int count)
        {
            return Enumerable.Range(0, count).Select(i => new Material(name + i)).ToArray();
        }

        /// <summary>
        /// Every tile prefab gets GRAVES_SCRIPT with the same 24 grave materials, 24 empty clone
        /// slots and a GRAVE prefab that holds only a Renderer. The first test expects those 24
        /// slots to be filled with 24 different materials.
        /// </summary>
        static GameObject Tile(string name, Material[] graves)
        {
            return Host.Prefab(name, tile =>
            {
                GRAVES_SCRIPT script = tile.AddComponent<GRAVES_SCRIPT>();
                script.gravetexture = graves;
                script.clone = new GameObject[24];
                script.prefab = Host.Prefab("GRAVE", grave => grave.AddComponent<Renderer>());
            });
        }

        static void Graveyard()
        {
            // These arrays are created outside the builder, so every load of GRAVEYARD shares the
            // same Material objects and names. That lets a rebuilt tile be compared with an
            // earlier one.
            Material[] graves = Materials("GRAVE_", 24);
            Material[] grass = Materials("GRASS_", 8);
            Host.Register("GRAVEYARD", () =>
            {
                Scenes.SoundControl();
                // Index 0 is named CAM1_BOTTOM and indexes 1 to 6 are named CAM1 to CAM6.
                // cameras[0] goes to MASTER_CONTROL and the whole array goes to CAMERA_PULL_BACK;
                // the second test reads CAM3's orthographic size.
                Camera[] cameras = Enumerable.Range(0, 7).Select(i => Scenes.Camera(i == 0 ? "CAM1_BOTTOM" : "CAM" + i)).ToArray();
                GameObject player = Scenes.Player(new Vector3(0, 1, 0));
                player.AddComponent<NEW_TILE_COUNTER>();
                player.AddComponent<TILE_COUNTER>();
                // The walking sound is kept in a variable because CAMERA_PULL_BACK receives it as
                // targetScript below.
                FMODsound walking = Scenes.Sound<FMODsound>("FMOD_WALKING", "PLAYER", "WALKING");
                // The second test asserts on the HEARTBEAT and RAIN events of this GRAVEYARD
                // group.
                foreach (string sound in new[] { "HEARTBEAT", "RAIN", "WIND" }) Scenes.Sound<FMODsound>(sound, "GRAVEYARD", sound);
                FMODsound_robin_grave robin = new GameObject("FMOD_ROBIN").AddComponent<FMODsound_robin_grave>();
                robin.group = "GRAVEYARD";
                robin.UseEvent = "BIRD_GRAVE";
                // The same Ticket prefab builder is used here and inside TICKET_FALL, so both make
                // objects tagged TICKET.
                Scenes.Master(cameras[0]).ticket_prefab = Ticket();
                GRAVEYARDMASTER_2DARRAY master = new GameObject("GRAVEYARDMASTER").AddComponent<GRAVEYARDMASTER_2DARRAY>();
                master.prefabenterance = Tile("ENTRANCE", graves);
                master.prefabrandomedge = Tile("EDGE", graves);
                master.prefabrandom = Tile("GRAVES", graves);
                // The grass array goes to the flower circle inside the prefab and to SET_GRASS
                // below, so both hold the same Material objects.
                master.prefabmagicgrave = MagicGrave(grass);

                GameObject weather = Scenes.Sprite("RAIN_OVERLAY", "Untagged", new Vector3(0, 2, 0));
                CONTROL_RAINGRASS rain = weather.AddComponent<CONTROL_RAINGRASS>();
                rain.rainmaterial = new Material("RAIN");
                rain.darkmaterials = Materials("DARK_", 35);
                rain.playerpos = player.transform;
                rain.RAINgoalpos = new GameObject("RAIN_GOAL").transform;
                rain.LIGHTINGgoalpos = new GameObject("LIGHTING_GOAL").transform;
                // Each music object is created inactive. The second test expects the cue with id
                // 46 to become active near the grave.
                rain.GB_script = GraveMusic(46);
                rain.GA_script = GraveMusic(52);
                // RAIN_SCRIPT gets the same Material object as CONTROL_RAINGRASS. The second test
                // asserts that the overlay renderer's shared material is that very object.
                weather.AddComponent<RAIN_SCRIPT>().rainmaterial = rain.rainmaterial;
                CAMERA_PULL_BACK pullBack = new GameObject("CAMERA_PULL_BACK").AddComponent<CAMERA_PULL_BACK>();
                pullBack.cameras = cameras;
                pullBack.playerpos = player.transform;
                pullBack.CAMgoalpos = new GameObject("CAM_GOAL").transform;
                pullBack.targetScript = walking;
                Scenes.Sprite("CLOUDS", "Untagged", new Vector3(0, 3, 0)).AddComponent<CLOUDS>().materials = Materials("CLOUDS_", 2);
                Scenes.Sprite("GRASS", "Untagged", Vector3.zero).AddComponent<SET_GRASS>().allmaterials = grass;
                Scenes.Sprite("GATE_GRASS", "Untagged", Vector3.zero).AddComponent<GM_GRASS_SWAP>().materials = Materials("GATE_", 2);
                GameObject hint = Scenes.Sprite("READ_GRAVE", "Untagged", new Vector3(-2, 1, 1));
                hint.AddComponent<HINT_ARROWS_GRAVE>().milk = hint;
            });
            // The second test loads this scene before the graveyard and requires
            // MAGIC_GRAVE_SEED.seedval to be non-zero by then.
            Host.Register("OUTSIDE_G&M", () => new GameObject("MAGIC_GRAVE_SEED").AddComponent<MAGIC_GRAVE_SEED>());
        }

        /// <summary>The magic grave: its trigger, the flower circle with its flowers, and the robin
        /// that brings the ticket.</summary>
        static GameObject MagicGrave(Material[] grass)
        {
            // The grave is a trigger, so the test can send it OnTriggerEnter. FLOWERS is parented
            // to the grave and later found by name to check its texture offset.
            return Host.Prefab("MAGIC_GRAVE", grave =>
            {
                grave.AddComponent<Renderer>().material = new Material("MAGIC_GRAVE");
                grave.AddComponent<BoxCollider>().isTrigger = true;
                FLOWERS_CIRCLE circle = grave.AddComponent<FLOWERS_CIRCLE>();
                circle.flowers = new GameObject("FLOWERS");
                circle.flowers.AddComponent<Renderer>().material = new Material("FLOWERS");
                circle.flowers.transform.parent = grave.transform;
                circle.allmaterials = grass;
                circle.flyby_prefab = Host.Prefab("ROBIN_FLY", robin =>
                {
                    robin.AddComponent<Renderer>().material = new Material("ROBIN");
                    robin.AddComponent<ROBIN_FLY>().ticketfall_prefab = Host.Prefab("TICKET_FALL", falling =>
                    {
                        falling.AddComponent<Renderer>().material = new Material("TICKET");
                        falling.AddComponent<TICKET_FALL>().ticket_prefab = Ticket();
                    });
                });
            });
        }

        /// <summary>
        /// The ticket is tagged TICKET so FindWithTag can find it. It is a trigger so the player
        /// can enter it and take it with Jump.
        /// </summary>
        static GameObject Ticket()
        {
            return Host.Prefab("TICKET", ticket =>
            {
                ticket.tag = "TICKET";
                ticket.AddComponent<Renderer>().material = new Material("TICKET");
                ticket.AddComponent<BoxCollider>().isTrigger = true;
                ticket.AddComponent<TICKET_SCRIPT>();
            });
        }

        static GameObject GraveMusic(int id)
        {
            GameObject music = new GameObject("MUSIC_" + id);
            FMODmusicGRAVE grave = music.AddComponent<FMODmusicGRAVE>();
            grave.id = id;
            grave.fade_volume = 1;
            grave.anicurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            // Returned inactive, so its components do not run until something calls
            // SetActive(true) on the object.
            music.SetActive(false);
            return music;
        }

        /// <summary>The 5 by 5 tiles around (x, y) are there and none of the ring beyond them.</summary>
        static void AssertRing(int x, int y)
        {
            // Checks the 7 by 7 square around (x, y). Objects named "x:y" must exist for the inner
            // 5 by 5, where both offsets are at most 2, and must not exist for the outer ring. For
            // (1, 0), tile "3:-2" must exist and "4:0" must not.
            for (int dx = -3; dx <= 3; dx++)
                for (int dy = -3; dy <= 3; dy++)
                {
                    bool inRing = System.Math.Abs(dx) <= 2 && System.Math.Abs(dy) <= 2;
                    Assert.Equal(inRing, GameObject.Find((x + dx) + ":" + (y + dy)) != null);
                }
        }

        [Fact]
        public void TileRingFollowsThePlayerAndEachTileHoldsTwentyFourDifferentGravesTheSameForItsName()
        {
            Graveyard();
            Application.LoadLevel("GRAVEYARD");
            // A short run lets the scene's components start and lay out the first tiles.
            Host.Run(0.1f);
            AssertRing(0, 0);
            GRAVES_SCRIPT centre = (GRAVES_SCRIPT)GameObject.Find("0:0").GetComponent(typeof(GRAVES_SCRIPT));
            // Records the material name of each of the centre tile's 24 graves; the next line
            // requires all 24 to differ.
            string[] textures = centre.clone.Select(grave => grave.renderer.material.name).ToArray();
            Assert.Equal(24, textures.Distinct().Count());

            GameObject player = GameObject.FindWithTag("PLAYER");
            // Holding Horizontal at 1 for 3.5 s must move the master's tilesorigin to (1, 0) and
            // shift the tiles to match.
            Host.SetAxis("Horizontal", 1);
            Host.Run(3.5f);
            Host.SetAxis("Horizontal", 0);
            Host.Run(0.1f);
            Assert.Equal(new Vector2(1, 0), GRAVEYARDMASTER_2DARRAY.tilesorigin);
            AssertRing(1, 0);
            // Moving the player directly, without walking, must also move the tiles, here to a
            // ring centred on -1.
            player.transform.position = new Vector3(-7, 1, 0);
            Host.Run(0.1f);
            AssertRing(-1, 0);
            player.transform.position = new Vector3(0, 1, 0);
            Host.Run(0.1f);
            AssertRing(0, 0);
            // Looks tile 0:0 up again after returning. It must show the same grave materials in
            // the same order as the first time.
            centre = (GRAVES_SCRIPT)GameObject.Find("0:0").GetComponent(typeof(GRAVES_SCRIPT));
            Assert.Equal(textures, centre.clone.Select(grave => grave.renderer.material.name).ToArray());
            AssertNoException();
        }

        [Fact]
        public void NearingTheSeededMagicGraveBringsRainDarknessAndHeartbeatAndTheFlowerCircleSendsTheRobinWithTheTicket()
        {
            Graveyard();
            Application.LoadLevel("OUTSIDE_G&M");
            Host.Run(0.1f);
            // The seed scene must have set a non-zero seed before the graveyard is loaded.
            Assert.NotEqual(0, MAGIC_GRAVE_SEED.seedval);
            Application.LoadLevel("GRAVEYARD");
            Host.Run(0.1f);
            // The magic grave must sit at one of three x values and one of four z values.
            Vector3 grave = CONTROL_RAINGRASS.magicgrave_pos;
            Assert.Contains(grave.x, new[] { 100f, 110f, 120f });
            Assert.Contains(grave.z, new[] { -21f, -14f, 14f, 21f });
            // CAM3's size is recorded before any approach; later it must grow.
            float wide = GameObject.Find("CAM3").camera.orthographicSize;

            CONTROL_RAINGRASS rain = GameObject.Find("RAIN_OVERLAY").GetComponent<CONTROL_RAINGRASS>();
            // Before the approach, this dark material's red channel is above 0.7. At a quarter of
            // the way to the grave it must be 0.6.
            Material dark = rain.darkmaterials[5];
            Assert.True(dark.color.r > 0.7f);
            GameObject player = GameObject.FindWithTag("PLAYER");
            Vector3 entrance = new Vector3(-5, 0, 0);
            // Places the player a quarter of the way from (-5, 0, 0) to the grave, then shifts by
            // (1, 1, 0). For a grave at (100, 0, 14): x = -5 + 0.25 × 105 + 1 = 22.25, z = 0.25 ×
            // 14 = 3.5, and y = 1.
            player.transform.position = Vector3.Lerp(entrance, grave, 0.25f) + new Vector3(1, 1, 0);
            Host.Run(0.5f);
            Assert.True(FMODsound.rain_strength > 0);
            Assert.True(Playing(Event("GRAVEYARD", "RAIN")));
            Assert.Equal(0.6f, dark.color.r, 3);
            Assert.Same(rain.rainmaterial, rain.renderer.sharedMaterial);

            // Puts the player 2 units short of the grave on x, close enough that the heartbeat,
            // music cue 46 and the wider CAM3 view must all be active.
            player.transform.position = grave - new Vector3(2, 0, 0);
            Host.Run(0.5f);
            FMOD.Event heart = Event("GRAVEYARD", "HEARTBEAT");
            Assert.True(Playing(heart));
            Assert.True(CueActive(46));
            Assert.True(GameObject.Find("CAM3").camera.orthographicSize > wide);

            // Finds the magic tile by the name built from randomnumX and randomnumY; its x and z
            // must match the grave position.
            GameObject magic = GameObject.Find(GRAVEYARDMASTER_2DARRAY.randomnumX + ":" + GRAVEYARDMASTER_2DARRAY.randomnumY);
            Assert.Equal(new Vector2(grave.x, grave.z), new Vector2(magic.transform.position.x, magic.transform.position.z));
            magic.SendMessage("OnTriggerEnter", player.collider);
            // After entering the grave, 1.5 s must stop the heartbeat, turn the grass green, grow
            // the flowers and start the robin's event.
            Host.Run(1.5f);
            Assert.False(Playing(heart));
            Assert.True(MASTER_CONTROL.grass_is_green);
            Assert.True(MASTER_CONTROL.flowersgrown);
            Assert.Equal(0f, GameObject.Find("FLOWERS").renderer.material.GetTextureOffset("_MainTex").y);
            Assert.True(Playing(Event("GRAVEYARD", "BIRD_GRAVE")));
            // Gives the robin and the falling ticket 8 s. The ticket must land within 0.5 of the
            // grave on x and between grave.z and grave.z + 1 on z.
            Host.Run(8f);
            GameObject ticket = GameObject.FindWithTag("TICKET");
            Assert.True(MASTER_CONTROL.tickeronground);
            Assert.Equal(grave.x, ticket.transform.position.x, 0.5f);
            Assert.InRange(ticket.transform.position.z, grave.z, grave.z + 1);
            // The player is moved onto the ticket before entering it and pressing Jump.
            player.transform.position = ticket.transform.position;
            ticket.SendMessage("OnTriggerEnter", player.collider);
            Host.Press("Jump");
            Host.Run(0.2f);
            Assert.True(MASTER_CONTROL.gotticket);
            // Once taken, the ticket is gone and a TICKET_ICON exists in its place.
            Assert.Null(GameObject.FindWithTag("TICKET"));
            Assert.NotNull(GameObject.FindWithTag("TICKET_ICON"));
            AssertNoException();
        }
    }
}
