/*
 * Tests for finding things with the eyes closed in the apartment and museum hallway, and for the
 * nightmare world. Each test registers a scene builder with Host, loads that level, and then
 * drives the game by hand: it advances time, presses input and sends collision or trigger
 * messages. It then checks static MASTER_CONTROL flags, renderer textures and FMOD events. The
 * builders share the helpers here: Ripple supplies frames, Audible builds sound surfaces, Bump
 * fakes a physics contact and Inside checks trigger containment. Flags such as CIRCUIT_DOOR.locked
 * or MASTER_CONTROL.cart_in_hall are set before Application.LoadLevel, so the loaded scene already
 * sees them.
 */
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The nightmare combination, finding things with the eyes closed.</summary>
    public class DarkTests : GameTest
    {
        /// <summary>
        /// Builds the 14-frame ripple animation. "D4" pads the index to four digits, so i = 6 gives
        /// "VIBES/VIBES0006" and the last frame is "VIBES/VIBES0013". The first test checks against
        /// exactly these names.
        /// </summary>
        static Texture[] Ripple()
        {
            Texture[] frames = new Texture[14];
            for (int i = 0; i < 14; i++) frames[i] = (Texture)Resources.Load("VIBES/VIBES" + i.ToString("D4"));
            return frames;
        }

        /// <summary>The player's collision with a surface, as the physics reports it.</summary>
        static void Bump(GameObject surface)
        {
            // Sends OnCollisionExit first, then waits one 0.02 s step before OnCollisionEnter. The
            // surface therefore sees a fresh contact even when it was already touching the player.
            // The contact point is the player's own position with a +x normal.
            Collider player = GameObject.FindWithTag("PLAYER").collider;
            surface.SendMessage("OnCollisionExit", new Collision { collider = player });
            Host.Step(0.02f);
            surface.SendMessage("OnCollisionEnter", new Collision
            {
                collider = player,
                contacts = new[] { new ContactPoint { point = player.transform.position, normal = new Vector3(1, 0, 0) } }
            });
        }

        /// <summary>The physics' part: the player is inside a trigger box when its centre lies in it.</summary>
        static bool Inside(BoxCollider box, Vector3 point)
        {
            // Moves the point into the box's local space relative to its centre, then compares
            // against half the size on x and z only, so height is ignored. For example, with
            // size.x = 2 the point is inside while |local.x| <= 1, and the edge counts as inside.
            Vector3 local = box.transform.InverseTransformPoint(point) - box.center;
            return Mathf.Abs(local.x) <= box.size.x / 2 && Mathf.Abs(local.z) <= box.size.z / 2;
        }

        /// <summary>A surface heard with the eyes closed: its ripple, and its locator's bang emitters.</summary>
        static GameObject Audible<T>(string name, GameObject parent, string locator, params string[] bangs) where T : MonoBehaviour
        {
            // The surface gets a BoxCollider and is parented under the given object, so it shares
            // that parent's active state. T is only constrained to MonoBehaviour, so "textures"
            // and "locater" are set through reflection. GetField returns null if T lacks such a
            // public field, and SetValue on null then throws. The locator is a separate,
            // unparented object.
            GameObject surface = Scenes.Sprite(name, "Untagged", new Vector3(2, 1, 2));
            surface.AddComponent<BoxCollider>();
            surface.transform.parent = parent.transform;
            T ripple = surface.AddComponent<T>();
            typeof(T).GetField("textures").SetValue(ripple, Ripple());
            GameObject spot = new GameObject(locator);
            typeof(T).GetField("locater").SetValue(ripple, spot.transform);
            // Adds one FMODsoundVIBES per bang name to the same locator object, all in group
            // "VIBES". TV_AUD therefore carries two emitters, TV_BANG and KEYS_BANG.
            foreach (string bang in bangs)
            {
                FMODsoundVIBES emitter = spot.AddComponent<FMODsoundVIBES>();
                emitter.group = "VIBES";
                emitter.UseEvent = bang;
            }
            return surface;
        }

        /// <summary>
        /// Registers the apartment builder, locks both CIRCUIT_DOOR flags, loads the level and lets
        /// it run 0.5 s. Both apartment tests start from this state.
        /// </summary>
        static void ApartmentInTheDark()
        {
            Host.Register("APARTMENT", () =>
            {
                Walkable(new Vector3(0, 1, 0));
                GameObject player = GameObject.FindWithTag("PLAYER");
                new GameObject("TEXT_CONTROL").tag = "TEXT_CONTROL";
                // Both TEXT_CONTROL targets are created here because the eyes-closed master is
                // handed them directly rather than finding them itself.
                APART_EYES_CLOSED_MASTER eyes = new GameObject("EYES_CLOSED").AddComponent<APART_EYES_CLOSED_MASTER>();
                eyes.closeeyeshere = new GameObject("CLOSE_EYES_HERE").AddComponent<TEXT_CONTROL>();
                eyes.smelly = new GameObject("TOILET_TEXT").AddComponent<TEXT_CONTROL>();
                GameObject audible = new GameObject("AUDITORY_OBJECTS");
                Audible<A_VIBES_ANI_FMOD>("TV_AUD", audible, "LOCATOR_A", "TV_BANG", "KEYS_BANG").AddComponent<VIBES_COLOR>();
                Audible<B_VIBES_ANI_FMOD>("WALL_RIGHT_AUD", audible, "LOCATOR_B", "APART_WALL_BANG_B");
                Audible<C_VIBES_ANI_FMOD>("SINK_AUD", audible, "LOCATOR_C", "SINK_BANG");
                // Deactivated once all three surfaces are parented under it. GameObject.Find skips
                // inactive objects, so TV_AUD can only be found after closing the eyes activates
                // this group.
                audible.SetActive(false);
                GameObject furniture = Scenes.Sprite("FURNITURE", "Untagged", new Vector3(2, 1, 2));
                // EYE_A gets the groups it swaps: the auditory group it reveals, the visual
                // furniture it hides, and the player, whose renderer the test sees switched off.
                PNG_SEQ_EYE_A eyeA = Sequence<PNG_SEQ_EYE_A>("EYE_A", 6);
                eyeA.auditroyobjects = audible;
                eyeA.visualobjects = new[] { furniture };
                eyeA.player = player;
                Sequence<PNG_SEQ_EYE_B>("EYE_B", 6);
                GameObject keyArea = new GameObject("KEYS");
                keyArea.AddComponent<BoxCollider>().isTrigger = true;
                keyArea.AddComponent<KEYS_IN_RANGE>();
                keyArea.AddComponent<KEY_LOC_SEED_VALUE>();
            });
            // Set before LoadLevel so the apartment's scripts read the locked state when they
            // start.
            CIRCUIT_DOOR.circuidoorlocked = CIRCUIT_DOOR.locked = true;
            Application.LoadLevel("APARTMENT");
            Host.Run(0.5f);
        }

        [Fact]
        public void EyesCloseABumpRipplesWhileItsBangPlaysAndABumpAtTheSeededSpotGivesTheKeys()
        {
            ApartmentInTheDark();
            // Jump closes the eyes. After 0.5 s EYE_A rests on "EYE_A0005", the last of its 6
            // frames, TV_AUD is active and FURNITURE can no longer be found.
            Host.Press("Jump");
            Host.Run(0.5f);
            Assert.True(MASTER_CONTROL.APARTeyesclosed);
            Assert.Equal("EYE_A/EYE_A0005", GameObject.Find("EYE_A").renderer.material.mainTexture.name);
            Assert.NotNull(GameObject.Find("TV_AUD"));
            Assert.Null(GameObject.Find("FURNITURE"));
            Assert.False(GameObject.FindWithTag("PLAYER").renderer.enabled);

            GameObject tv = GameObject.Find("TV_AUD");
            // Bumping the TV away from the key spot must start its bang without giving the keys.
            Bump(tv);
            Host.Run(0.5f);
            FMOD.Event bang = Event("VIBES", "TV_BANG");
            Assert.True(Playing(bang));
            Assert.False(MASTER_CONTROL.got_keys);
            // While the bang plays, the ripple is on frame 6 or 7 of 14.
            Assert.Contains(tv.renderer.material.GetTexture("_VIBES").name, new[] { "VIBES/VIBES0006", "VIBES/VIBES0007" });
            // Stopping the bang by hand lets the ripple run to its end. 0.5 s later it is on
            // "VIBES/VIBES0013", the last frame Ripple loads.
            bang.stop(false);
            Host.Run(0.5f);
            Assert.Equal("VIBES/VIBES0013", tv.renderer.material.GetTexture("_VIBES").name);

            GameObject player = GameObject.FindWithTag("PLAYER");
            BoxCollider keys = (BoxCollider)GameObject.Find("KEYS").collider;
            // Puts the player at the world position of the KEYS box centre. Inside confirms the
            // placement before the trigger message is sent by hand, as the physics would.
            player.transform.position = keys.transform.TransformPoint(keys.center);
            Assert.True(Inside(keys, player.transform.position));
            keys.SendMessage("OnTriggerEnter", player.collider);
            // The keys come from a bump while inside the key range. The sink bump also sets
            // C_VIBES_ANI_FMOD.vibbing_c, plays KEYS_BANG from the TV's locator and shows a
            // KEYS_ICON.
            Bump(GameObject.Find("SINK_AUD"));
            Host.Run(0.5f);
            Assert.True(MASTER_CONTROL.got_keys);
            Assert.True(C_VIBES_ANI_FMOD.vibbing_c);
            Assert.True(Playing(Event("VIBES", "KEYS_BANG")));
            Assert.NotNull(GameObject.FindWithTag("KEYS_ICON"));
            // After 2 s more the eyes reopen on their own and the player's renderer is enabled
            // again.
            Host.Run(2f);
            Assert.False(MASTER_CONTROL.APARTeyesclosed);
            Assert.True(player.renderer.enabled);
            AssertNoException();
        }

        [Fact]
        public void KeySpotStaysWhereItsSeedPutItWhenTheApartmentLoadsAgain()
        {
            ApartmentInTheDark();
            // Records the seeded key box centre and the static seed right after the first load.
            // The level is then reloaded after 3 s and both must come back unchanged.
            Vector3 spot = ((BoxCollider)GameObject.Find("KEYS").collider).center;
            int seed = KEY_LOC_SEED_VALUE.keyloc_seedval;
            Host.Run(3f);
            Application.LoadLevel("APARTMENT");
            Host.Run(0.5f);
            Assert.Equal(seed, KEY_LOC_SEED_VALUE.keyloc_seedval);
            Assert.Equal(spot, ((BoxCollider)GameObject.Find("KEYS").collider).center);
            AssertNoException();
        }

        [Fact]
        public void SecretDoorIsPlacedFromItsSeedFoundByABumpInItsRangeAndOpens()
        {
            Host.Register("MUSEUM_HALLWAY_ABC", () =>
            {
                // The hallway player gets a cart prefab tagged CART. The player starts at x = -20,
                // in front of HALLWAY_WALL, whose x is also -20.
                Walkable(new Vector3(-20, 1, 1.5f)).cart_prefab = Host.Prefab("CART", cart => cart.tag = "CART");
                GameObject player = GameObject.FindWithTag("PLAYER");
                new GameObject("TEXT_CONTROL").tag = "TEXT_CONTROL";
                EYES_CLOSED_MASTER eyes = new GameObject("CLOSE_EYES_ZONE").AddComponent<EYES_CLOSED_MASTER>();
                eyes.closeeyeshere = new GameObject("CLOSE_EYES_HERE").AddComponent<TEXT_CONTROL>();
                GameObject door = Scenes.Sprite("SECRET_DOOR", "Untagged", new Vector3(0, 1, 0));
                // The door carries its seed, position and script components, and its range trigger
                // is a child. The range therefore moves with the door when the seed places it.
                door.AddComponent<SECRET_DOOR_LOC_SEED>();
                door.AddComponent<SECRET_DOOR_POS>();
                door.AddComponent<SECRET_DOOR_SCRIPT>().door = door;
                GameObject range = new GameObject("SECRET_DOOR_RANGE");
                range.AddComponent<BoxCollider>().isTrigger = true;
                range.AddComponent<SECRET_DOOR_IN_RANGE>();
                range.transform.parent = door.transform;
                player.GetComponent<PLAYER_SCRIPT>().secretdoor = door.transform;
                GameObject audible = new GameObject("AUDITORY_OBJECTS");
                GameObject wall = Scenes.Sprite("HALLWAY_WALL", "Untagged", new Vector3(-20, 1, 2));
                wall.transform.parent = audible.transform;
                FMOD_VIBES_ANI ripple = wall.AddComponent<FMOD_VIBES_ANI>();
                ripple.player = player;
                ripple.textures = Ripple();
                ripple.locater = new GameObject("LOCATOR").transform;
                FMODsoundVIBES bang = ripple.locater.gameObject.AddComponent<FMODsoundVIBES>();
                bang.group = "VIBES";
                bang.UseEvent = "SDOOR_BANG";
                GameObject floor = Scenes.Sprite("HALLWAY_FLOOR", "Untagged", new Vector3(-20, 0, 0));
                floor.transform.parent = audible.transform;
                floor.AddComponent<AudioSource>();
                VIBE_ANI tiles = floor.AddComponent<VIBE_ANI>();
                tiles.player = player;
                tiles.textures = Ripple();
                // Two floor sounds, each with a 1 s clip. The test later expects FLOOR_SOUND_1,
                // the second one, to be playing after the floor bump.
                tiles.audiotoplay = new AudioSource[2];
                for (int i = 0; i < 2; i++)
                {
                    tiles.audiotoplay[i] = new GameObject("FLOOR_SOUND_" + i).AddComponent<AudioSource>();
                    tiles.audiotoplay[i].clip = new AudioClip { length = 1 };
                }
                audible.SetActive(false);
                PNG_SEQ_EYE_A eyeA = Sequence<PNG_SEQ_EYE_A>("EYE_A", 6);
                eyeA.auditroyobjects = audible;
                // Unlike the apartment, there is no visual object to hide: the array holds one
                // null slot.
                eyeA.visualobjects = new GameObject[1];
                eyeA.player = player;
                Sequence<PNG_SEQ_EYE_B>("EYE_B", 6);
            });
            // Both flags are set before loading so the hallway builds in the state where the cart
            // is in the hall and the door has been checked.
            MASTER_CONTROL.cart_in_hall = TEXT_CONTROL.checkeddoor = true;
            Application.LoadLevel("MUSEUM_HALLWAY_ABC");
            Host.Run(0.5f);
            GameObject door = GameObject.Find("SECRET_DOOR");
            // The seed places the door at one of three x positions 2 apart, always at z = 0.
            Assert.Contains(door.transform.position.x, new[] { -22.5f, -20.5f, -18.5f });
            Assert.Equal(0, door.transform.position.z);

            GameObject player = GameObject.FindWithTag("PLAYER");
            // Closing the eyes here needs the player inside CLOSE_EYES_ZONE before Jump is
            // pressed.
            GameObject.Find("CLOSE_EYES_ZONE").SendMessage("OnTriggerEnter", player.collider);
            Host.Press("Jump");
            Host.Run(0.5f);
            Assert.True(MASTER_CONTROL.eyesclosed);
            // Moves the player to the door's x at its original depth, then enters the door range.
            // Bumping the wall and then the floor inside that range finds the door.
            player.transform.position = new Vector3(door.transform.position.x, 1, 1.5f);
            GameObject.Find("SECRET_DOOR_RANGE").SendMessage("OnTriggerEnter", player.collider);
            Bump(GameObject.Find("HALLWAY_WALL"));
            Bump(GameObject.Find("HALLWAY_FLOOR"));
            Host.Run(0.2f);
            Assert.True(MASTER_CONTROL.secretdoorfound);
            Assert.True(GameObject.Find("FLOOR_SOUND_1").audio.isPlaying);
            Assert.True(Playing(Event("VIBES", "SDOOR_BANG")));
            Host.Run(5f);
            Assert.False(MASTER_CONTROL.eyesclosed);
            Assert.True(MASTER_CONTROL.secretdoorcomplete);
            // After 5 s the eyes are open and the door sequence is complete. The player ends 0.1
            // to the left of the door's x, to 3 decimals, and the door texture offset y is back at
            // 0.
            Assert.Equal(door.transform.position.x - 0.1f, player.transform.position.x, 3);
            Assert.Equal(0f, door.renderer.material.GetTextureOffset("_MainTex").y);
            AssertNoException();
        }

        /// <summary>
        /// Prefab factory for a collectable number. Its material is named after the prefab, and
        /// NUMBER_DESTROY handles its removal.
        /// </summary>
        static GameObject Number(string name)
        {
            return Host.Prefab(name, number =>
            {
                number.AddComponent<Renderer>().material = new Material(name);
                number.AddComponent<BoxCollider>();
                number.AddComponent<NUMBER_DESTROY>();
            });
        }

        /// <summary>
        /// Builds the nightmare world with a player whose dot prefab is tagged DOT_OF_DEATH and a
        /// numbers spawner fed three number prefabs. It then loads the level and runs 4.5 s, by
        /// which time the test expects a dot to exist.
        /// </summary>
        static void Nightmare()
        {
            Host.Register("NIGHTMARE_WORLD", () =>
            {
                Scenes.SoundControl();
                Camera camera = Scenes.Camera("CAM1");
                GameObject player = Scenes.Player(new Vector3(-1.5f, 1, 2.2f));
                player.GetComponent<PLAYER_SCRIPT>().dot_prefab = Host.Prefab("DOT", dot =>
                {
                    dot.tag = "DOT_OF_DEATH";
                    dot.AddComponent<Renderer>().material = new Material("DOT");
                    dot.AddComponent<BoxCollider>();
                    dot.AddComponent<DOT_OF_DEATH>();
                    dot.AddComponent<DOT_OF_DEATH_ANI>();
                });
                Scenes.Master(camera);
                // A placeholder object tagged for the dot is created in the scene.
                new GameObject("DOT_PLACEHOLDER").tag = "DOT_OF_DEATH_PLACEHOLDER";
                foreach (string wall in new[] { "WALL_LEFT2", "WALL_RIGHT", "WALL_BOT", "WALL_TOP" })
                    new GameObject(wall).AddComponent<BoxCollider>().tag = wall;
                NUMBERS_SPAWNER spawner = new GameObject("NUMBERS_SPAWNER").AddComponent<NUMBERS_SPAWNER>();
                spawner.numbers_prefabs = new[] { Number("5"), Number("3"), Number("8") };
                // The spawner's targetScript is the walking sound in group "PLAYER".
                spawner.targetScript = Scenes.Sound<FMODsound>("FMOD_WALKING", "PLAYER", "WALKING");
                Sequence<PNG_SEQ_DS>("DREAM", 4);
                Scenes.Sprite("BED", "Untagged", new Vector3(-2.7f, 1, 2.5f)).AddComponent<BED_DEATH>();
            });
            Application.LoadLevel("NIGHTMARE_WORLD");
            Host.Run(4.5f);
        }

        [Fact]
        public void NumbersComeOneAfterAnotherAndTheThirdAcquiresTheCombinationAndEndsTheNightmare()
        {
            Nightmare();
            GameObject dot = GameObject.FindWithTag("DOT_OF_DEATH");
            Assert.Equal("DOT_OF_DEATH", dot.name);
            // Measures the dot's x movement over one 0.02 s step. After a WALL_RIGHT collision,
            // the next step must move the same distance the other way, to 4 decimals.
            float x = dot.transform.position.x;
            Host.Step(0.02f);
            float step = dot.transform.position.x - x;
            dot.SendMessage("OnCollisionEnter", new Collision { collider = GameObject.Find("WALL_RIGHT").collider });
            x = dot.transform.position.x;
            Host.Step(0.02f);
            Assert.Equal(-step, dot.transform.position.x - x, 4);

            GameObject player = GameObject.FindWithTag("PLAYER");
            foreach (string name in new[] { "FIVE", "THREE", "EIGHT" })
            {
                GameObject number = null;
                // Waits up to 300 steps of 0.02 s, that is 6 s, for this number to appear. On
                // every step it also asserts that no other number exists, so numbers only ever
                // come one at a time.
                for (int i = 0; i < 300 && number == null; i++)
                {
                    Host.Step(0.02f);
                    foreach (string other in new[] { "FIVE", "THREE", "EIGHT" })
                        Assert.True(other == name || GameObject.Find(other) == null);
                    number = GameObject.Find(name);
                }
                // Checked before each touch, so the combination is only acquired by the third
                // touch.
                Assert.False(MASTER_CONTROL.combination_acquired);
                number.SendMessage("OnCollisionEnter", new Collision { collider = player.collider });
                Host.Run(0.1f);
                Assert.Null(GameObject.Find(name));
            }
            Assert.True(MASTER_CONTROL.gotfive && MASTER_CONTROL.gotthree && MASTER_CONTROL.goteight);
            Assert.True(MASTER_CONTROL.combination_acquired);
            Assert.NotNull(GameObject.FindWithTag("EIGHT_ICON"));
            Host.Run(2.5f);
            // A destroyed Unity object compares as false, so this asserts the dot has been
            // destroyed within 2.5 s of the combination.
            Assert.False(dot);
            Host.Run(2.5f);
            // After 2.5 s more the game has returned to the apartment through the
            // FROM_NIGHTMARE_WORLD entry.
            Assert.Equal("APARTMENT", Application.loadedLevelName);
            Assert.Equal("FROM_NIGHTMARE_WORLD", MASTER_CONTROL.doorEntered);
            AssertNoException();
        }

        [Fact]
        public void DotTouchingThePlayerKillsAndTheBedShowsIt()
        {
            Nightmare();
            GameObject player = GameObject.FindWithTag("PLAYER");
            // The collision is delivered to the player, with the dot as the other collider.
            player.SendMessage("OnCollisionEnter", new Collision { collider = GameObject.FindWithTag("DOT_OF_DEATH").collider });
            Host.Run(2.6f);
            Assert.True(MASTER_CONTROL.killedstate);
            // After 2.6 s the player is killed and the bed shows texture offset y 0.375. Three
            // seconds later the level is still the nightmare, and the old player has been
            // destroyed.
            Assert.Equal(0.375f, GameObject.Find("BED").renderer.material.GetTextureOffset("_MainTex").y);
            Host.Run(3f);
            Assert.Equal("NIGHTMARE_WORLD", Application.loadedLevelName);
            Assert.False(player);
            AssertNoException();
        }
    }
}
