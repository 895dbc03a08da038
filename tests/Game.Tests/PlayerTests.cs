/*
 * Tests the player, the cameras, story flags, doors and the hallway breaker. Each test either uses
 * the scenes from Scenes.Register or builds scenes inline with Host.Register, then loads, steps
 * and runs them, and asserts on static flags of MASTER_CONTROL, PLAYER_SCRIPT and other classes.
 * Story state is set by writing those statics before a scene loads; this only holds because
 * GameTest restores them before each test. Walk holds the input axes and collects the sprite-sheet
 * rows shown, which Row derives from the main texture offset. Most interactions follow the same
 * order: Cross into a trigger, Host.Press a button, then Run.
 */
using System.Collections.Generic;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Player and camera, story state, doors, the hallway breaker.</summary>
    public class PlayerTests : GameTest
    {
        /// <summary>Holds the axes for the given time and returns the sprite rows shown once the
        /// cycle has begun (a row is held for 0.1 s).</summary>
        static HashSet<int> Walk(GameObject sprite, float horizontal, float vertical, float seconds, int sheetRows = 64)
        {
            Host.SetAxis("Horizontal", horizontal);
            Host.SetAxis("Vertical", vertical);
            HashSet<int> rows = new HashSet<int>();
            // Steps in 0.02 s frames, so 1 s gives about 50 steps. Frames 0 to 5 (the first 0.12
            // s) are not sampled, so only rows from after the cycle has begun are collected.
            for (int i = 0; i < seconds / 0.02f; i++)
            {
                Host.Step(0.02f);
                if (i > 5) rows.Add(Row(sprite, sheetRows));
            }
            // Both axes are reset so that later Step or Run calls do not keep moving the player.
            Host.SetAxis("Horizontal", 0);
            Host.SetAxis("Vertical", 0);
            return rows;
        }

        static int Row(GameObject sprite, int rows = 64)
        {
            // Counts rows from the top of the sheet, each row being 1/rows of the texture height.
            // With 64 rows, an offset y of 0.875 gives (1 − 0.875) × 64 = 8; with 32 rows, 0.5
            // gives 16.
            return (int)System.Math.Round((1 - sprite.renderer.material.GetTextureOffset("_MainTex").y) * rows);
        }

        [Fact]
        public void PlayerWalksAndRidesInEightDirectionsWithTheirRowsAndTheCameraFollows()
        {
            // Registers the game's own scene builders, including APARTMENT. The other tests build
            // their scenes inline instead.
            Scenes.Register();
            Application.LoadLevel("APARTMENT");
            Host.Step(0.02f);
            GameObject player = GameObject.FindWithTag("PLAYER");
            GameObject camera = GameObject.Find("Main Camera");
            // The collider's size and center are read again after each mode change, because riding
            // and walking must give different boxes.
            BoxCollider box = (BoxCollider)player.collider;

            Vector3 start = player.transform.position;
            Assert.Equal(new HashSet<int> { 5, 6, 7, 8 }, Walk(player, 1, 0, 1));
            // One second of walking right must move the player about 1.5 on x.
            Assert.Equal(1.5f, player.transform.position.x - start.x, 1);
            Assert.Equal(new Vector3(5.32f, 0.5f, 1.75f), box.size);
            Assert.Equal(new HashSet<int> { 9, 10, 11, 12 }, Walk(player, -1, 0, 1));
            Assert.Equal(new HashSet<int> { 13, 14, 15, 16 }, Walk(player, 0, 1, 1));
            start = player.transform.position;
            Assert.Equal(new HashSet<int> { 1, 2, 3, 4 }, Walk(player, -1, -1, 1));
            Vector3 step = player.transform.position - start;
            // Diagonal input (-1, -1) must cover the same 1.5 as a straight walk, with x and z
            // equal, so each is about -1.06 rather than 1.5 per axis.
            Assert.Equal(-1.5f, step.magnitude * System.Math.Sign(step.x), 1);
            Assert.Equal(step.x, step.z, 3);

            // Riding is set through the static flags and speed directly; each bike mode must use
            // its own rows and collider.
            MASTER_CONTROL.onbike = true;
            PLAYER_SCRIPT.speed = 3;
            Assert.Equal(new HashSet<int> { 23, 24, 25, 26 }, Walk(player, 1, 0, 1));
            Assert.Equal(new Vector3(7.33f, 0.5f, 2.1f), box.size);
            Assert.Equal(new HashSet<int> { 33, 34, 35, 36 }, Walk(player, 0, 1, 1));
            MASTER_CONTROL.onbike = false;
            MASTER_CONTROL.onoldbike = true;
            Assert.Equal(new HashSet<int> { 46, 47, 48, 49 }, Walk(player, 1, 0, 1));
            Assert.Equal(new HashSet<int> { 51, 52, 53, 54 }, Walk(player, -1, 0, 1));
            Assert.Equal(new Vector3(-0.3f, 0, 3.8f), box.center);

            // With the axes released, 2 s must let the camera catch up with the player on x and z
            // to within one decimal.
            Host.Run(2f);
            Assert.Equal(player.transform.position.x, camera.transform.position.x, 1);
            Assert.Equal(player.transform.position.z, camera.transform.position.z, 1);
            AssertNoException();
        }

        [Fact]
        public void HallwayCameraFloorTilesAndBananaFollowTheAxes()
        {
            Host.Register("HALLWAY", () =>
            {
                Camera camera = Scenes.Camera("Main Camera");
                GameObject player = Scenes.Player(new Vector3(-1, 1, 0));
                CAMERA_FOLLOW_HALLWAY follow = camera.gameObject.AddComponent<CAMERA_FOLLOW_HALLWAY>();
                follow.target = player.transform;
                follow.camcam = camera;
                GameObject floor = Scenes.Sprite("FLOOR", "Untagged", new Vector3(0, 0, 0));
                // With the floor's scale set to (1, 1, 0.5), the test expects a texture scale of
                // (10, 5).
                floor.transform.localScale = new Vector3(1, 1, 0.5f);
                floor.AddComponent<TEXTURE_FIXED_SIZE>().player = player;
                Scenes.Sprite("BANANA", "BANANA", new Vector3(0, 1, 1)).AddComponent<BANANA_SCRIPT>();
                Scenes.Sprite("CYCLIST", "Untagged", new Vector3(0, 1, 2)).AddComponent<PLAYER_SCRIPT_CYCLE>();
            });
            Application.LoadLevel("HALLWAY");
            Host.Step(0.02f);
            // Rows are ignored here. This walk, and the cyclist's below, both hold Horizontal at
            // -1, so the player moves during both.
            Walk(GameObject.FindWithTag("PLAYER"), -1, 0, 1);
            // The cyclist uses a 32-row sheet, so Row is called with 32. It must show rows 12 to
            // 15 and end near x = -2.
            Assert.Equal(new HashSet<int> { 12, 13, 14, 15 }, Walk(GameObject.Find("CYCLIST"), -1, 0, 1, 32));
            Assert.Equal(-2, GameObject.Find("CYCLIST").transform.position.x, 1);
            Host.Run(2f);
            float x = GameObject.FindWithTag("PLAYER").transform.position.x;
            // Player x is -1, then -1.5 during each of the two one-second walks, which gives -4.
            Assert.Equal(-4f, x, 1);
            Assert.Equal(x, GameObject.Find("Main Camera").transform.position.x, 1);
            Material floor = GameObject.Find("FLOOR").renderer.material;
            Assert.Equal(new Vector2(10, 5), floor.GetTextureScale("_MainTex"));
            // The floor's texture offset follows the player: with x = -4 the offset is 4 − 4.5 =
            // −0.5.
            Assert.Equal(-x - 4.5f, floor.GetTextureOffset("_MainTex").x, 3);
            Assert.Equal(-0.5f, GameObject.FindWithTag("BANANA").transform.position.x, 2);
            AssertNoException();
        }

        static int Count(string tag)
        {
            return GameObject.FindGameObjectsWithTag(tag).Length;
        }

        [Fact]
        public void ThiefRidesOffWithTheBikeAndTheMilkTakenWithJumpBecomesAnIconOnce()
        {
            Host.Register("SHOP", () =>
            {
                Walkable(new Vector3(0, 1, 0));
                Trigger("MILK", "MILK", new Vector3(1, 1, 1)).AddComponent<MILK_SCRIPT>();
                Scenes.Sprite("BICYCLE", "BICYCLE", new Vector3(3, 1, 3));
                GameObject stranger = Scenes.Sprite("STRANGER", "STRANGER", new Vector3(2, 1, 3));
                // The theft clip is 2 s long. The test plays it and then sends the BikeCondition
                // and Direction messages the stranger's script reacts to.
                stranger.AddComponent<Animation>().AddClip(new AnimationClip { length = 2 }, "STRANGER_BIKE_STEAL");
                stranger.AddComponent<STRANGER_OUTSIDE_SHOP>().oldbike = Host.Prefab("OLD_BIKE", bike => bike.AddComponent<Renderer>());
            });
            Application.LoadLevel("SHOP");
            Host.Step(0.02f);
            GameObject stranger = GameObject.FindWithTag("STRANGER");
            stranger.animation.Play("STRANGER_BIKE_STEAL");
            stranger.SendMessage("BikeCondition", "OFFBIKE");
            // After OFFBIKE, the old bike must appear and buyingmilk must be set.
            Host.Run(0.5f);
            Assert.NotNull(GameObject.Find("BICYCLE_OLD"));
            Assert.True(MASTER_CONTROL.buyingmilk);
            stranger.SendMessage("BikeCondition", "REDBIKE");
            stranger.SendMessage("Direction", "RIGHT");
            // After REDBIKE and RIGHT, the bicycle is gone within a second, with the stranger near
            // x = 3.5. A further second clears buyingmilk.
            Host.Run(1f);
            Assert.Null(GameObject.FindWithTag("BICYCLE"));
            Assert.Equal(3.5f, stranger.transform.position.x, 1);
            Host.Run(1f);
            Assert.False(MASTER_CONTROL.buyingmilk);

            Cross("MILK", "OnTriggerEnter");
            Host.Press("Jump");
            Host.Run(0.5f);
            Assert.True(MASTER_CONTROL.gotmilk);
            Assert.Null(GameObject.FindWithTag("MILK"));
            Assert.Equal(1, Count("MILK_ICON"));
            // The milk icon is parented to CAM1's transform.
            Assert.Same(GameObject.Find("CAM1").transform, GameObject.FindWithTag("MILK_ICON").transform.parent);
            // Reloading the shop must not bring the milk back or add a second icon.
            Application.LoadLevel("SHOP");
            Host.Run(0.5f);
            Assert.Null(GameObject.FindWithTag("MILK"));
            Assert.Equal(1, Count("MILK_ICON"));
            AssertNoException();
        }

        [Fact]
        public void JumpMountsTheBikeParksItAndItComesBackWhereItWasLeftButNotWhileCycling()
        {
            Host.Register("OUTSIDE_APART", () => Walkable(new Vector3(0, 1, 0)));
            Host.Register("CYCLING_TO_SHOP", () => Walkable(new Vector3(0, 1, 0)));
            // The combination must already be known for Jump to unlock and mount the bike.
            MASTER_CONTROL.combination_acquired = true;
            Application.LoadLevel("OUTSIDE_APART");
            Host.Step(0.02f);
            GameObject bike = GameObject.FindWithTag("BICYCLE");
            // The bike appears at (1.15, 1, 0), beside the player who starts at the origin.
            Assert.Equal(new Vector3(1.15f, 1, 0), bike.transform.position);
            bike.SendMessage("OnTriggerEnter", GameObject.FindWithTag("PLAYER").collider);
            Host.Press("Jump");
            Host.Run(0.5f);
            Assert.True(MASTER_CONTROL.onbike);
            Assert.True(MASTER_CONTROL.combination_used);
            Assert.Null(GameObject.FindWithTag("BICYCLE"));

            Walk(GameObject.FindWithTag("PLAYER"), 1, 0, 0.5f);
            // Dismounting must leave the bike at the player's position shifted back 0.25 on z.
            Vector3 left = GameObject.FindWithTag("PLAYER").transform.position - new Vector3(0, 0, 0.25f);
            Host.Press("Jump");
            Host.Run(0.1f);
            Assert.False(MASTER_CONTROL.onbike);
            Assert.Equal(left, GameObject.FindWithTag("BICYCLE").transform.position);
            // Reloading must produce exactly one bike, still at the spot where it was left.
            Application.LoadLevel("OUTSIDE_APART");
            Host.Run(0.1f);
            Assert.Equal(1, Count("BICYCLE"));
            Assert.Equal(left, GameObject.FindWithTag("BICYCLE").transform.position);

            // With onbike and rangeonce set, Jump in CYCLING_TO_SHOP must not dismount.
            MASTER_CONTROL.onbike = true;
            MASTER_CONTROL.rangeonce = true;
            Application.LoadLevel("CYCLING_TO_SHOP");
            Host.Step(0.02f);
            Host.Press("Jump");
            Host.Run(0.1f);
            Assert.True(MASTER_CONTROL.onbike);
            AssertNoException();
        }

        [Fact]
        public void ArrivalSpotFollowsTheDoorUsed()
        {
            Host.Register("APARTMENT", () =>
            {
                Walkable(new Vector3(0, 1, 0));
                new GameObject("TECHNO").tag = "TECHNO";
            });
            CIRCUIT_DOOR.circuidoorlocked = true;
            // doorEntered selects the arrival spot and facing. "APARTMENT" gives (3.35, 1, -1.5)
            // facing left, and FROM_NIGHTMARE_WORLD gives (-2.7, 1, 2.25) facing down.
            MASTER_CONTROL.doorEntered = "APARTMENT";
            Application.LoadLevel("APARTMENT");
            Host.Step(0.02f);
            Assert.Equal(new Vector3(3.35f, 1, -1.5f), GameObject.FindWithTag("PLAYER").transform.position);
            Assert.Equal("left", PLAYER_SCRIPT.lastmove);
            MASTER_CONTROL.doorEntered = "FROM_NIGHTMARE_WORLD";
            Application.LoadLevel("APARTMENT");
            Host.Step(0.02f);
            Assert.Equal(new Vector3(-2.7f, 1, 2.25f), GameObject.FindWithTag("PLAYER").transform.position);
            Assert.Equal("down", PLAYER_SCRIPT.lastmove);
            AssertNoException();
        }

        [Fact]
        public void ArrivingOnTheBikeParksAtTheMarkerAndTheBagBurstsOnJump()
        {
            Host.Register("OUTSIDE_SHOP", () =>
            {
                Walkable(new Vector3(-4, 1, 0));
                GameObject parent = new GameObject("PLAYER_PARENT");
                parent.tag = "PLAYER_PARENT";
                // The intro clip is 1 s long, so Run(1.5f) below passes its end. By then the
                // player must be unparented, on the bike, and the park marker shown.
                parent.AddComponent<Animation>().AddClip(new AnimationClip { length = 1 }, "OUTSIDE_SHOP_INTRO");
                GameObject.FindWithTag("PLAYER").transform.parent = parent.transform;
                new GameObject("WALL_LEFT").tag = "WALL_LEFT";
                // The PARK_HERE marker passes itself as milk to its script.
                GameObject marker = Trigger("PARK_HERE", "Untagged", new Vector3(-0.5f, 1, -2.5f));
                marker.AddComponent<PARK_HERE_OUTSIDE_SHOP>().milk = marker;
                GameObject scorch = Scenes.Sprite("SCORCH", "Untagged", new Vector3(2, 1, 0));
                scorch.renderer.enabled = false;
                Trigger("BAG", "Untagged", new Vector3(2, 1, 0)).AddComponent<BAG_BANG>().scorch = scorch;
            });
            MASTER_CONTROL.combination_acquired = true;
            Application.LoadLevel("OUTSIDE_SHOP");
            Host.Run(1.5f);
            Assert.True(MASTER_CONTROL.outsideshoparrived);
            Assert.True(MASTER_CONTROL.onbike);
            Assert.Null(GameObject.FindWithTag("PLAYER").transform.parent);
            Assert.True(GameObject.Find("PARK_HERE").renderer.enabled);

            Cross("PARK_HERE", "OnTriggerEnter");
            Host.Press("Jump");
            Host.Run(0.1f);
            Assert.False(MASTER_CONTROL.onbike);
            // The bike parks 0.33 behind the marker on z: −2.5 − 0.33 = −2.83. The marker is
            // hidden again.
            Assert.Equal(new Vector3(-0.5f, 1, -2.83f), GameObject.FindWithTag("BICYCLE").transform.position);
            Assert.False(GameObject.Find("PARK_HERE").renderer.enabled);

            Cross("BAG", "OnTriggerEnter");
            Host.Press("Jump");
            // After Jump at the bag, 0.8 s must show frame offset zero, reveal the scorch and set
            // killedstate.
            Host.Run(0.8f);
            Assert.Equal(Vector2.zero, GameObject.Find("BAG").renderer.material.GetTextureOffset("_MainTex"));
            Assert.True(GameObject.Find("SCORCH").renderer.enabled);
            Assert.True(MASTER_CONTROL.killedstate);
            // Three more seconds must clear killedstate and move the player to (-2.25, 1, 2).
            Host.Run(3f);
            Assert.False(MASTER_CONTROL.killedstate);
            Assert.Equal(new Vector3(-2.25f, 1, 2), GameObject.FindWithTag("PLAYER").transform.position);
            AssertNoException();
        }

        [Fact]
        public void BedAndBenchSwapTheirFramesWhenJumpUsesThem()
        {
            Host.Register("APARTMENT", () =>
            {
                Walkable(new Vector3(0, 1, 0));
                Trigger("BED", "Untagged", new Vector3(1, 1, 1)).AddComponent<BED_PLAYER_SWAP>();
            });
            Host.Register("MAIN_GALLERY", () =>
            {
                Walkable(new Vector3(0, 1, 0));
                GameObject bench = Trigger("BENCH_UP_DALI", "Untagged", new Vector3(1, 1, 1));
                bench.AddComponent<BENCH_PLAYER_SWAP>().bench = bench;
            });
            // These two flags are set before loading the apartment so the bed can be used in this
            // test.
            CIRCUIT_DOOR.circuidoorlocked = true;
            MASTER_CONTROL.needcombination = true;
            Application.LoadLevel("APARTMENT");
            Host.Step(0.02f);
            Cross("BED", "OnTriggerEnter");
            Host.Press("Jump");
            Host.Run(0.5f);
            Assert.True(PLAYER_SCRIPT.inbed);
            // Bed frames step by 0.125: 0.75 after 0.5 s, then 0.625 a second later.
            Assert.Equal(0.75f, GameObject.Find("BED").renderer.material.GetTextureOffset("_MainTex").y);
            Host.Run(1f);
            Assert.Equal(0.625f, GameObject.Find("BED").renderer.material.GetTextureOffset("_MainTex").y);
            Host.Run(1.8f);
            // 3.3 s after Jump the ambient red is at most 0.15. At 3.5 s NIGHTMARE_WORLD must be
            // loaded.
            Assert.InRange(RenderSettings.ambientLight.r, 0f, 0.15f);
            Host.Run(0.2f);
            Assert.Equal("NIGHTMARE_WORLD", Application.loadedLevelName);

            Application.LoadLevel("MAIN_GALLERY");
            Host.Step(0.02f);
            Cross("BENCH_UP_DALI", "OnTriggerEnter");
            Host.Press("Jump");
            Host.Run(0.5f);
            Assert.True(PLAYER_SCRIPT.sitting);
            // Sitting shows the bench at offset y 0.5. After 5 s the player has stood up and the
            // offset is back at 0.
            Assert.Equal(0.5f, GameObject.Find("BENCH_UP_DALI").renderer.material.GetTextureOffset("_MainTex").y);
            Host.Run(5f);
            Assert.False(PLAYER_SCRIPT.sitting);
            Assert.Equal(0f, GameObject.Find("BENCH_UP_DALI").renderer.material.GetTextureOffset("_MainTex").y);
            AssertNoException();
        }

        static GameObject Door(string name, Vector3 position)
        {
            // The door passes itself to both DOOR_SCRIPT and NEXT_PREVIOUS_LEVEL.
            GameObject door = Trigger(name, "Untagged", position);
            door.AddComponent<DOOR_SCRIPT>().door = door;
            door.AddComponent<NEXT_PREVIOUS_LEVEL>().whichdoor = door;
            return door;
        }

        [Fact]
        public void DoorWithoutItsKeysStaysShutWithThemLoadsItsSceneAndDoorsAnimateWithTheirSounds()
        {
            Host.Register("HALLWAY", () =>
            {
                Walkable(new Vector3(0, 1, 0));
                Door("TO_OUTSIDE_APART", new Vector3(0, 1, 2));
            });
            Host.Register("OUTSIDE_APART", () =>
            {
                Walkable(new Vector3(0, 1, 0));
                Door("TO_HALLWAY_FROM_OUTSIDE", new Vector3(0, 1, 3));
                // The shed door gets DOOR_SCRIPT only, so it opens and closes but loads no scene.
                // Find returns the trigger created on the same line.
                Trigger("SHED_DOOR", "Untagged", new Vector3(3, 1, 3)).AddComponent<DOOR_SCRIPT>().door = GameObject.Find("SHED_DOOR");
                Scenes.Sound<FMODsound>("DOOR_OPEN_SOUND", "DOORS", "DOOR_OPEN");
                Scenes.Sound<FMODsound>("DOOR_CLOSED_SOUND", "DOORS", "DOOR_CLOSED");
            });
            CIRCUIT_DOOR.circuidoorlocked = true;
            Application.LoadLevel("HALLWAY");
            Host.Step(0.02f);
            Cross("TO_OUTSIDE_APART", "OnTriggerEnter");
            // Without got_keys, entering the door must leave HALLWAY loaded and keys_used false.
            Host.Run(0.5f);
            Assert.Equal("HALLWAY", Application.loadedLevelName);
            Assert.False(MASTER_CONTROL.keys_used);

            MASTER_CONTROL.got_keys = true;
            Cross("TO_OUTSIDE_APART", "OnTriggerEnter");
            Host.Run(0.2f);
            Assert.True(MASTER_CONTROL.keys_used);
            Assert.Equal("OUTSIDE_APART", Application.loadedLevelName);
            // doorEntered records the name of the door used, and the player arrives at (0, 1,
            // 2.4).
            Assert.Equal("TO_OUTSIDE_APART", MASTER_CONTROL.doorEntered);
            Assert.Equal(new Vector3(0, 1, 2.4f), GameObject.FindWithTag("PLAYER").transform.position);
            Host.Run(0.5f);
            Assert.Equal(0.5f, GameObject.Find("TO_HALLWAY_FROM_OUTSIDE").renderer.material.GetTextureOffset("_MainTex").y);
            // Arriving must start DOOR_CLOSED once.
            Assert.Equal(1, Event("DOORS", "DOOR_CLOSED").startCount);

            Cross("SHED_DOOR", "OnTriggerEnter");
            Host.Run(0.5f);
            Assert.Equal(0f, GameObject.Find("SHED_DOOR").renderer.material.GetTextureOffset("_MainTex").y);
            Assert.True(Playing(Event("DOORS", "DOOR_OPEN")));
            Cross("SHED_DOOR", "OnTriggerExit");
            Host.Run(0.5f);
            Assert.Equal(0.5f, GameObject.Find("SHED_DOOR").renderer.material.GetTextureOffset("_MainTex").y);
            // Two starts in all: one from the arrival and one from closing the shed door.
            Assert.Equal(2, Event("DOORS", "DOOR_CLOSED").startCount);
            AssertNoException();
        }

        /// <summary>
        /// Both breaker tests start from here. The hallway is built with the neighbour prefab on
        /// PLAYER_SCRIPT, techno and football sounds and the breaker box. The scene is loaded and
        /// the box entered, leaving it open for a Fire1 or Fire2 press.
        /// </summary>
        static void Hallway()
        {
            Host.Register("HALLWAY", () =>
            {
                Walkable(new Vector3(-1, 1, 1));
                Scenes.Sprite("PLAYER_PUNCHED", "Untagged", new Vector3(-1, 1, 1)).AddComponent<PLAYER_PUNCHED>();
                GameObject.FindWithTag("PLAYER").GetComponent<PLAYER_SCRIPT>().angry_prefab = Host.Prefab("ANGRY_NEIGHBOUR", angry =>
                {
                    angry.tag = "ANGRY_NEIGHBOUR";
                    angry.AddComponent<Renderer>().material = new Material("ANGRY_NEIGHBOUR");
                    angry.AddComponent<Animation>().AddClip(new AnimationClip { length = 4.5f }, "ANGRY_NEIGHBOUR_ANI");
                    angry.AddComponent<ANGRY_NEIGHBOUR>();
                });
                FMODsound_techno techno = new GameObject("TECHNO").AddComponent<FMODsound_techno>();
                techno.tag = "TECHNO";
                techno.group = "HALLWAY";
                techno.UseEvent = "TECHNO";
                FMODsound_football football = new GameObject("FOOTBALL").AddComponent<FMODsound_football>();
                football.group = "HALLWAY";
                football.UseEvent = "FOOTBALL_GAME";
                GameObject box = Trigger("CIRCUIT_BOX", "Untagged", new Vector3(0, 1, 2));
                box.AddComponent<CIRCUIT_DOOR>().door = box;
                Scenes.Sprite("NEIGHBOUR_DOOR", "Untagged", new Vector3(1, 1, 2)).AddComponent<NEIGHBOUR_DOOR>().door = GameObject.Find("NEIGHBOUR_DOOR");
            });
            Application.LoadLevel("HALLWAY");
            Host.Run(0.1f);
            Cross("CIRCUIT_BOX", "OnTriggerEnter");
            Host.Run(0.2f);
        }

        [Fact]
        public void Fire1AtTheOpenBreakerBringsTheNeighbourWhoPunchesAndTurnsThePowerBackOn()
        {
            Hallway();
            FMOD.Event football = Event("HALLWAY", "FOOTBALL_GAME");
            Assert.True(Playing(football));
            // Fire1 at the open breaker must stop the football, and 2 s later the neighbour's door
            // value must be 1.1.
            Host.Press("Fire1");
            Host.Run(0.1f);
            Assert.False(Playing(football));
            Host.Run(2f);
            Assert.Equal(1.1f, FMODsound_football.neigh_door_open);
            GameObject neighbour = GameObject.FindWithTag("ANGRY_NEIGHBOUR");
            Assert.True(neighbour.animation.isPlaying);
            // The neighbour is sent AngryDoor and PUNCH. After 1.5 s the football plays again and
            // PLAYER_PUNCHED shows row 38 of 64.
            neighbour.SendMessage("AngryDoor", "YES");
            neighbour.SendMessage("PrintString", "PUNCH");
            Host.Run(1.5f);
            Assert.True(Playing(football));
            Assert.Equal(38, Row(GameObject.Find("PLAYER_PUNCHED")));
            // Four more seconds must remove the neighbour and reset neigh_door_open to 0.
            Host.Run(4f);
            Assert.Null(GameObject.FindWithTag("ANGRY_NEIGHBOUR"));
            Assert.Equal(0f, FMODsound_football.neigh_door_open);
            AssertNoException();
        }

        [Fact]
        public void Fire2AtTheOpenBreakerTurnsTheTechnoOffAndLocksTheBox()
        {
            Hallway();
            FMOD.Event techno = Event("HALLWAY", "TECHNO");
            Assert.True(Playing(techno));
            // Fire2 must stop the techno, lock the box and leave techno_pitch at 1.
            Host.Press("Fire2");
            Host.Run(2f);
            Assert.False(Playing(techno));
            Assert.True(CIRCUIT_DOOR.locked);
            Assert.Equal(1f, FMODsound_techno.techno_pitch);
            // With the box locked, Fire1 must no longer bring the neighbour.
            Host.Press("Fire1");
            Host.Run(3f);
            Assert.Null(GameObject.FindWithTag("ANGRY_NEIGHBOUR"));
            AssertNoException();
        }
    }
}
