/*
 * Tests dialogue bubbles, which show their text through Host.gui. Scene registers and loads a room
 * with a sound control, camera, player and a TEXT_CONTROL parent, and then runs the given hotspot
 * setup. Hotspot makes a tagged trigger under that parent with a TEXT_CONTROL component. The tests
 * move the player between hotspots with Cross and check the text that has been typed so far, as
 * time passes.
 */
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Dialogue bubbles.</summary>
    public class TextTests : GameTest
    {
        /// <summary>
        /// Makes a trigger tagged with its own name and puts it under the TEXT_CONTROL object. That
        /// object must already exist, which is why Scene creates it before running the hotspot
        /// setup.
        /// </summary>
        static TEXT_CONTROL Hotspot(string name, Vector3 position)
        {
            GameObject spot = new GameObject(name);
            spot.tag = name;
            spot.transform.position = position;
            spot.AddComponent<BoxCollider>().isTrigger = true;
            spot.transform.parent = GameObject.FindWithTag("TEXT_CONTROL").transform;
            return spot.AddComponent<TEXT_CONTROL>();
        }

        static void Scene(string name, System.Action hotspots)
        {
            Host.Register(name, () =>
            {
                Scenes.SoundControl();
                Scenes.Camera("CAM1");
                Scenes.Player(new Vector3(1, 1, 0));
                new GameObject("TEXT_CONTROL").tag = "TEXT_CONTROL";
                hotspots();
            });
            Application.LoadLevel(name);
            // One 0.02 second step after the load lets the new scene's objects start before the
            // test acts.
            Host.Step(0.02f);
        }

        [Fact]
        public void LineIsTypedLetterByLetterAndMovingToAnotherHotspotCutsItShort()
        {
            Scene("APARTMENT", () =>
            {
                TRIGGER_MANAGER manager = new GameObject("TRIGGER_MANAGER").AddComponent<TRIGGER_MANAGER>();
                manager.target2 = Hotspot("TOILET_TEXT", new Vector3(2, 1, 0));
                manager.target1 = Hotspot("FRIDGE_TEXT", new Vector3(3, 1, 0));
            });
            const string toilet = "It's smelly \ngive it a few years. ";
            Cross("TOILET_TEXT", "OnTriggerEnter");
            Host.Run(0.2f);
            // After 0.2 seconds exactly one bubble shows a part of the line: more than three
            // characters but not all of it.
            string typed = Assert.Single(Host.gui);
            Assert.True(typed.Length > 3 && typed.Length < toilet.Length);
            // In xUnit the expected prefix comes first. The check therefore asserts that the full
            // toilet line starts with the text typed so far.
            Assert.StartsWith(typed, toilet);
            Host.Run(0.6f);
            Assert.Equal(toilet, Assert.Single(Host.gui));

            Cross("TOILET_TEXT", "OnTriggerExit");
            // The player leaves the toilet and enters the fridge. The bubble must then begin the
            // fridge line instead of finishing the toilet line.
            Cross("FRIDGE_TEXT", "OnTriggerEnter");
            Host.Run(0.1f);
            Assert.StartsWith(Assert.Single(Host.gui), "I'm starving");
            Host.Run(2f);
            Assert.Equal("I'm starving \nI need to go to \nthe shop and get \nmilk for my cornflakes! ", Assert.Single(Host.gui));
            AssertNoException();
        }

        [Fact]
        public void ChainedShopLineFollowsAfterItsWaitWithoutEndingTheBubbleAndTheSpeakerTalksWhileTyping()
        {
            Scene("SHOP", () =>
            {
                Scenes.Sprite("SHOPKEEPER", "SHOPKEEPER", new Vector3(1.5f, 1, 2.5f));
                Scenes.Sprite("STRANGER", "STRANGER", new Vector3(4, 1, 4)).AddComponent<Animation>().AddClip(new AnimationClip { length = 3 }, "STRANGER_BIKE_STEAL");
                FMODmusicCC cc = new GameObject("FMOD_COCKY_CHASE").AddComponent<FMODmusicCC>();
                cc.tag = "FMOD_COCKY_CHASE";
                FMODmusicBC bc = new GameObject("FMOD_BIKE_CHASE").AddComponent<FMODmusicBC>();
                bc.tag = "FMOD_BIKE_CHASE";
                bc.id = 39;
                bc.enabled = false;
                Scenes.Sound<FMODsound>("FMOD_SHOPKEEPER", "SHOP", "SHOPKEEPER_TALKING");
                Hotspot("SHOP_PRICE_TEXT", new Vector3(1.5f, 1, 2)).goodbyeprefab = Host.Prefab("GOODBYE", bye => bye.tag = "SHOP_GOODBYE_TEXT");
            });
            MASTER_CONTROL.gotmilk = true;
            Cross("SHOP_PRICE_TEXT", "OnTriggerEnter");
            Host.Run(0.5f);
            // With the milk in hand, the price hotspot shows nothing until Jump is pressed.
            Assert.Empty(Host.gui);
            Host.Press("Jump");
            Host.Run(0.1f);
            // Jump pays for the milk, starts the stranger's bike-steal clip and starts the
            // shopkeeper's talking sound.
            Assert.True(MASTER_CONTROL.paidformilk);
            Assert.True(GameObject.FindWithTag("STRANGER").animation.isPlaying);
            FMOD.Event talking = Event("SHOP", "SHOPKEEPER_TALKING");
            Assert.True(Playing(talking));
            Host.Run(0.4f);
            // The talking sound stops again within 0.4 seconds, while the line is still being
            // typed.
            Assert.False(Playing(talking));
            Host.Run(1.5f);
            Assert.Equal("86 cent please. ", Assert.Single(Host.gui));
            Host.Run(2.6f);
            // After its wait the chained line replaces the price line in the same single bubble.
            Assert.Equal("Someone stole your \nbike. Go get it! ", Assert.Single(Host.gui));
            Host.Run(2f);
            // The bike chase component was added disabled, yet its cue 39 is active two seconds
            // after the chained line.
            Assert.True(CueActive(39));
            AssertNoException();
        }
    }
}
