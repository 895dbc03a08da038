using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The cycling chase.</summary>
    public class CyclingTests : GameTest
    {
        /// <summary>A scrolling obstacle prefab: it moves its own transform.</summary>
        static GameObject Obstacle<T>(string tag, float offset) where T : MonoBehaviour
        {
            // The reflection sets the script's sphere field to the obstacle's own transform and
            // sets its offset; for a T without public fields of those names, GetField returns null
            // and the SetValue call throws.
            return Host.Prefab(tag, go =>
            {
                go.tag = tag;
                go.AddComponent<Renderer>().material = new Material(tag);
                go.AddComponent<BoxCollider>();
                T scroll = go.AddComponent<T>();
                typeof(T).GetField("sphere").SetValue(scroll, go.transform);
                typeof(T).GetField("offset").SetValue(scroll, offset);
            });
        }

        static GameObject[] Cars(string tag, float offset)
        {
            // Each lane gets eight car prefabs, and each car's CAR_SCRIPT has its car field
            // pointing back at its own prefab.
            GameObject[] cars = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                cars[i] = Obstacle<OBSTACLE_SCROLL>(tag, offset);
                cars[i].AddComponent<CAR_SCRIPT>().car = cars[i];
            }
            return cars;
        }

        static void Chase(string scene)
        {
            Host.Register(scene, () =>
            {
                Scenes.SoundControl();
                Camera camera = Scenes.Camera("CAM1");
                GameObject parent = new GameObject("PLAYER_PARENT");
                parent.tag = "PLAYER_PARENT";
                parent.AddComponent<Animation>().AddClip(new AnimationClip { length = 5 }, "PLAYER_BOOST");
                GameObject player = Scenes.Sprite("PLAYER", "PLAYER", new Vector3(-3, 1, 1));
                player.AddComponent<BoxCollider>();
                player.AddComponent<Rigidbody>();
                // The player is parented after being placed, and the parent setter keeps world
                // position, so it stays at (-3, 1, 1).
                player.transform.parent = parent.transform;
                GameObject stranger = Scenes.Sprite("STRANGER", "STRANGER", new Vector3(3, 1, 2));
                stranger.AddComponent<BoxCollider>();
                stranger.AddComponent<Animation>().AddClip(new AnimationClip { length = 2 }, "THIEF_STRANGER_BOOST");
                stranger.AddComponent<STRANGER_CYCLE_TO_SHOP>();
                new GameObject("STRANGER_PARENT").AddComponent<STRANGER_PARENT_LAYER>();
                PLAYER_CYCLE_TO_SHOP rider = player.AddComponent<PLAYER_CYCLE_TO_SHOP>();
                rider.parent = parent;
                rider.stranger = stranger;
                rider.sphere = player.transform;
                Scenes.Master(camera);
                new GameObject("SPEED_CONTROL").AddComponent<SPEED_CONTROL>();
                Scenes.Sprite("STREET", "Untagged", Vector3.zero).AddComponent<STREET_SCROLL>();
                Scenes.Sound<FMODsound>("FMOD_BIKE", "PLAYER", "BIKE");
                Scenes.Sound<FMODsound>("FMOD_OLDBIKE", "PLAYER", "OLDBIKE");
                FMODmusicCC cc = new GameObject("MUSIC_CC").AddComponent<FMODmusicCC>();
                // These cue ids are the ones the kill test checks with CueActive: 21 on MUSIC_CC
                // and 60 on MUSIC_DEATH.
                cc.id = 21;
                new GameObject("MUSIC_DEATH").AddComponent<FMODmusicDEATH>().id = 60;
                GameObject road = new GameObject("ROAD");
                CAR_SPAWNER_TOP top = new GameObject("CAR_SPAWNER_TOP").AddComponent<CAR_SPAWNER_TOP>();
                top.prefab = Cars("CAR_TOP", 0);
                top.parent = road;
                top.piano_prefab = Obstacle<OBSTACLE_SCROLL_PIANO>("PIANO", 0);
                top.piano_prefab.AddComponent<PIANO>().piano = top.piano_prefab;
                CAR_SPAWNER_BOT bot = new GameObject("CAR_SPAWNER_BOT").AddComponent<CAR_SPAWNER_BOT>();
                // The bottom lane passes offset 59.9 where the top lane passes 0.
                bot.prefab = Cars("CAR_BOT", 59.9f);
                bot.parent = road;
                new GameObject("CONS_TOP_SPAWNER").AddComponent<CONS_TOP_SPAWNER>().prefab = Obstacle<OBSTACLE_SCROLL_CONS>("CONS_DOWN", 10);
                new GameObject("CONS_BOT_SPAWNER").AddComponent<CONS_BOT_SPAWNER>().prefab = Obstacle<OBSTACLE_SCROLL_CONS>("CONS_UP", 10);
                IDEA_SYMBOL_SPAWNER ideas = new GameObject("IDEA_SYMBOL_SPAWNER").AddComponent<IDEA_SYMBOL_SPAWNER>();
                ideas.tag = "IDEA_SYMBOL_SPAWNER1";
                ideas.parent = road;
                ideas.ideaprefab = Obstacle<OBSTACLE_SCROLL>("IDEA_SYMBOL", 10);
                ideas.ideaprefab.AddComponent<IDEA_STREET_SCRIPT>().ideasymbol = ideas.ideaprefab;
                // All four text prefab fields share one IDEATEXT prefab.
                ideas.textprefab1 = ideas.textprefab2 = ideas.textprefab3 = ideas.textprefab4 = Obstacle<OBSTACLE_SCROLL>("IDEATEXT", 10);
            });
            // The single 0.02 s step advances one frame before any test looks up objects in the
            // new scene.
            Application.LoadLevel(scene);
            Host.Step(0.02f);
        }

        static void Touch(GameObject a, GameObject b)
        {
            // Each side gets a Collision carrying the other object's collider, which is null if
            // that object has no Collider.
            a.SendMessage("OnCollisionEnter", new Collision { collider = b.collider });
            b.SendMessage("OnCollisionEnter", new Collision { collider = a.collider });
        }

        /// <summary>Runs frames until an object with the tag is put out (at most 20 s).</summary>
        static GameObject Await(string tag)
        {
            GameObject found = null;
            // 1000 steps of 0.02 s cap the wait at 20 s, and null comes back if nothing with the
            // tag is active by then. The lookup comes after each step, so even an object that
            // already exists costs one frame.
            for (int i = 0; i < 1000 && found == null; i++)
            {
                Host.Step(0.02f);
                found = GameObject.FindWithTag(tag);
            }
            return found;
        }

        /// <summary>Waits for the next idea symbol to be put out, and rides into it.</summary>
        static void CollectIdea(int number)
        {
            // CollectIdea(2), for example, waits for an object tagged IDEA_SYMBOL2. The 0.1 s run
            // afterwards gives the game frames to react to the touch.
            Touch(GameObject.FindWithTag("PLAYER"), Await("IDEA_SYMBOL" + number));
            Host.Run(0.1f);
        }

        [Fact]
        public void ObstaclesSpawnAndScrollTheLaneFollowsTheAxisAndIdeasRaiseTheGearUntilTheShop()
        {
            Chase("CYCLING_TO_SHOP");
            GameObject car = Await("CAR_TOP");
            Assert.NotNull(car);
            Assert.NotNull(Await("CONS_DOWN"));
            Host.Run(0.1f);
            // The car's x is sampled once and again 0.5 s later. A move of -5 gives (-5 + 90) % 60
            // - 30 = -5. The same move across the wrap reads as +55 and gives (55 + 90) % 60 - 30
            // = -5 as well.
            float x = car.transform.position.x;
            float street = GameObject.Find("STREET").renderer.material.GetTextureOffset("_MainTex").x;
            Host.Run(0.5f);
            // A car wraps from x = -30 back to 30, so the move is read modulo the 60 unit cycle.
            Assert.Equal(-(2 + SPEED_CONTROL.BGspeed) * 4 * 0.5f, (car.transform.position.x - x + 90) % 60 - 30, 1);
            // The street texture offset must advance BGspeed / 10 per second, so half a second
            // gives BGspeed × 0.05, checked to three decimals.
            Assert.Equal(SPEED_CONTROL.BGspeed * 0.5f / 10, GameObject.Find("STREET").renderer.material.GetTextureOffset("_MainTex").x - street, 3);

            GameObject player = GameObject.FindWithTag("PLAYER");
            float z = player.transform.position.z;
            // Holding Vertical at 1 for 0.5 s must move the player 0.75 along z, which is 1.5
            // units per second.
            Host.SetAxis("Vertical", 1);
            Host.Run(0.5f);
            Host.SetAxis("Vertical", 0);
            Assert.Equal(0.75f, player.transform.position.z - z, 2);

            FMOD.Event bike = Event("PLAYER", "BIKE");
            Assert.True(Playing(bike));
            // After the nth idea, counter must be n + 1, and BGspeed and the SPEED parameter must
            // match the nth entries. So the fourth idea leaves BGspeed at 1.5 but still raises the
            // sound to 0.65.
            float[] speeds = { 1, 1.25f, 1.5f, 1.5f };
            float[] sounds = { 0.4f, 0.45f, 0.5f, 0.65f };
            for (int idea = 1; idea <= 4; idea++)
            {
                CollectIdea(idea);
                Assert.Equal(idea + 1, SPEED_CONTROL.counter);
                Assert.Equal(speeds[idea - 1], SPEED_CONTROL.BGspeed);
                Assert.Equal(sounds[idea - 1], Value(bike, "SPEED"));
            }
            Assert.Equal("CYCLING_TO_SHOP", Application.loadedLevelName);
            // The switch to OUTSIDE_SHOP only has to happen within the 8.5 s after the fourth
            // idea.
            Host.Run(8.5f);
            Assert.Equal("OUTSIDE_SHOP", Application.loadedLevelName);
            AssertNoException();
        }

        [Fact]
        public void CarHitKillsThenTheChaseReloadsAndItsMusicIsPreparedAgain()
        {
            Chase("CYCLING_TO_SHOP");
            GameObject player = GameObject.FindWithTag("PLAYER");
            // The first bottom-lane car is touched as soon as it appears. 0.1 s later the kill
            // state, cue 60 and a fully frozen rigidbody are expected.
            Touch(player, Await("CAR_BOT"));
            Host.Run(0.1f);
            Assert.True(MASTER_CONTROL.killedstate);
            Assert.True(CueActive(60));
            Assert.Equal(RigidbodyConstraints.FreezeAll, player.rigidbody.constraints);
            // After 3 more seconds the player must be destroyed, which makes it convert to false.
            // The kill state must be cleared, cue 60 inactive and cue 21 active again.
            Host.Run(3f);
            Assert.True(PLAYER_CYCLE_TO_SHOP.killed_once);
            Assert.False(player);
            Assert.False(MASTER_CONTROL.killedstate);
            Assert.False(CueActive(60));
            Assert.True(CueActive(21));
            AssertNoException();
        }

        [Fact]
        public void CollectedIdeaAfterTheThiefRaisesTheOldBikeSound()
        {
            Chase("CYCLING_AFTER_THIEF");
            // In this scene the OLDBIKE event is checked instead of BIKE: it starts at 0.35, and
            // one idea raises OLDBIKE_SPEED to 0.4.
            Host.Run(0.1f);
            FMOD.Event oldbike = Event("PLAYER", "OLDBIKE");
            Assert.True(Playing(oldbike));
            Assert.Equal(0.35f, Value(oldbike, "OLDBIKE_SPEED"));
            CollectIdea(1);
            Assert.Equal(0.4f, Value(oldbike, "OLDBIKE_SPEED"));
            AssertNoException();
        }

        [Fact]
        public void SpawnersPutNothingOutOnceStopped()
        {
            Chase("CYCLING_TO_SHOP");
            // The stop flags are static fields set directly once the scene has loaded. After 20 s,
            // none of the four car and cone tags may be found on an active object.
            CAR_SPAWNER_TOP.stop_top = true;
            CAR_SPAWNER_BOT.stop_bot = true;
            Host.Run(20f);
            foreach (string tag in new[] { "CAR_TOP", "CAR_BOT", "CONS_DOWN", "CONS_UP" })
                Assert.Null(GameObject.FindWithTag(tag));
            AssertNoException();
        }
    }
}
