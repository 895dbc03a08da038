/*
 * Tests for the game's sound components. Each test registers a scene builder with Host, loads that
 * scene and advances simulated time with Host.Run. The components are driven through their public
 * static flags, and the test then reads back what the FMOD event system holds, through the Event,
 * Playing, Value and CueActive helpers. The Player and Football helpers are called only inside
 * scene builders, so the objects they make belong to the scene being loaded.
 */
using System.Reflection;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The sound system and effects, room sounds, music cues.</summary>
    public class SoundTests : GameTest
    {
        /// <summary>
        /// Builds a player tagged PLAYER at the given position. It gets a BoxCollider so that the
        /// player's collider can be handed to trigger messages, and an FMODPlayer whose facing is
        /// the player itself.
        /// </summary>
        static GameObject Player(Vector3 position)
        {
            GameObject player = new GameObject("PLAYER");
            player.tag = "PLAYER";
            player.transform.position = position;
            player.AddComponent<BoxCollider>();
            player.AddComponent<FMODPlayer>().facing = player;
            return player;
        }

        [Fact]
        public void EffectsShareOneEventSystemAndFollowTheirFlags()
        {
            // The builder runs when HALLWAY loads. It sets up the sound control first and then
            // each kind of effect the test checks: a door sound, a walking sound, a room sound, a
            // floor surface, a reverb zone and a VIBES locator.
            Host.Register("HALLWAY", () =>
            {
                Scenes.SoundControl();
                Player(new Vector3(2, 1, -1));
                Scenes.Sound<FMODsound>("DOOR", "DOORS", "DOOR_OPEN");
                Scenes.Sound<FMODsound>("FMOD_WALKING", "PLAYER", "WALKING");
                Scenes.Sound<LocationSound>("DRIPS", "HALLWAY", "HALLWAY_HUM");
                new GameObject("WOOD").AddComponent<FMOD_FLOOR_SURFACES>();
                FMOD_REVERB_ZONE zone = new GameObject("REVERB_ZONE").AddComponent<FMOD_REVERB_ZONE>();
                zone.reverbName = "HALLWAY";
                zone.transform.position = new Vector3(3, 1, 0);
                FMODsoundVIBES locator = new GameObject("LOCATOR_A").AddComponent<FMODsoundVIBES>();
                locator.group = "VIBES";
                locator.UseEvent = "TV_BANG";
            });
            Application.LoadLevel("HALLWAY");
            Host.Run(0.1f);
            FMOD.EventSystem system = FMODsystem.eventsystem;
            int updates = system.updates;
            Host.Run(0.1f);
            // A further 0.1 second run must raise the update count by exactly five, which fixes
            // how many event system updates one run produces.
            Assert.Equal(updates + 5, system.updates);

            FMODsound.dooropen = true;
            Host.Run(0.1f);
            Assert.Equal(1, Event("DOORS", "DOOR_OPEN").startCount);
            // The door flag works once: it is cleared after it starts DOOR_OPEN, so one run gives
            // a start count of exactly one.
            Assert.False(FMODsound.dooropen);

            FMODsound.walking = true;
            // Sends OnTriggerEnter to the WOOD surface by hand with the player's collider, as if
            // the player had stepped onto that floor.
            GameObject.Find("WOOD").SendMessage("OnTriggerEnter", GameObject.FindWithTag("PLAYER").collider);
            Host.Run(0.1f);
            Assert.True(Playing(Event("PLAYER", "WALKING")));
            // Entering the WOOD surface while walking sets the walking event's LOCATION parameter
            // to 0.15.
            Assert.Equal(0.15f, Value(Event("PLAYER", "WALKING"), "LOCATION"));

            FMOD.VECTOR pos = new FMOD.VECTOR(), vel = pos, forward = pos, up = pos;
            system.get3DListenerAttributes(0, ref pos, ref vel, ref forward, ref up);
            // The listener follows the player built at (2, 1, -1), so the listener's x is 2 and
            // its z is -1.
            Assert.Equal(2, pos.x);
            Assert.Equal(-1, pos.z);

            // The zone's event reverb is held in a private field named reverb, so it is read
            // through reflection.
            FMOD.EventReverb reverb = (FMOD.EventReverb)typeof(FMOD_REVERB_ZONE)
                .GetField("reverb", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Object.FindObjectOfType(typeof(FMOD_REVERB_ZONE)));
            float min = 0, max = 0;
            reverb.get3DAttributes(ref pos, ref min, ref max);
            // The reverb's position x must equal the zone's x of 3, with 5 and 10 as the minimum
            // and maximum distances.
            Assert.Equal(new[] { 3f, 5f, 10f }, new[] { pos.x, min, max });

            Assert.True(Playing(Event("HALLWAY", "HALLWAY_HUM")));

            FMODsoundVIBES.tvbang_on = true;
            Host.Run(0.1f);
            Assert.True(A_VIBES_ANI_FMOD.vibbing_a);
            Event("VIBES", "TV_BANG").stop(true);
            Host.Run(0.1f);
            Assert.False(A_VIBES_ANI_FMOD.vibbing_a);
            // After all these effects the static event system is still the same object that was
            // read at the start.
            Assert.Same(system, FMODsystem.eventsystem);

            Application.LoadLevel("HALLWAY");
            Host.Run(0.1f);
            // Loading HALLWAY again leaves the old reverb handle invalid, so the zone releases its
            // reverb when the scene is unloaded.
            Assert.Equal(FMOD.RESULT.ERR_INVALID_HANDLE, reverb.get3DAttributes(ref pos, ref min, ref max));
            AssertNoException();
        }

        [Fact]
        public void RoomSoundKeepsOneCopyAcrossLoadsAndRemovesItselfOutsideItsScenes()
        {
            GameObject copy = null;
            // Each builder lambda captures its own scene value. APARTMENT and HALLWAY overwrite
            // copy with a fresh football object, and GRAVEYARD creates none.
            foreach (string scene in new[] { "APARTMENT", "HALLWAY", "GRAVEYARD" })
                Host.Register(scene, () =>
                {
                    Scenes.SoundControl();
                    if (scene != "GRAVEYARD") copy = Football();
                });
            Application.LoadLevel("APARTMENT");
            Host.Run(0.1f);
            // The APARTMENT instance is kept here, because loading HALLWAY overwrites copy.
            GameObject first = copy;
            FMODsound_football.footballon = true;
            Host.Run(0.1f);
            FMOD.Event football = Event("APARTMENT", "FOOTBALL_GAME");
            Assert.True(Playing(football));

            Application.LoadLevel("HALLWAY");
            Host.Run(0.1f);
            Assert.NotSame(first, copy);
            // A destroyed Unity object tests as false. The HALLWAY copy has removed itself, while
            // the APARTMENT instance has survived the load and its event keeps playing.
            Assert.False(copy);
            Assert.True(first);
            Assert.True(Playing(football));
            FMODsound_football.neigh_door_open = 0.7f;
            Host.Run(0.1f);
            // The neighbour door flag is passed straight through as the NEIGHBOUR_DOOR parameter,
            // here 0.7.
            Assert.Equal(0.7f, Value(football, "NEIGHBOUR_DOOR"));

            Application.LoadLevel("GRAVEYARD");
            Host.Run(0.1f);
            // GRAVEYARD is outside the football's scenes, so the surviving instance destroys
            // itself and the event stops.
            Assert.False(first);
            Assert.False(Playing(football));
            AssertNoException();
        }

        [Fact]
        public void PaintingSoundStartsOnItsFlagStopsOnItsOffFlagAndMovesPerRoom()
        {
            foreach (string room in new[] { "MAIN_GALLERY", "MONA_ROOM" })
                Host.Register(room, () =>
                {
                    Scenes.SoundControl();
                    FMODsound_DALI dali = new GameObject("DALI").AddComponent<FMODsound_DALI>();
                    dali.group = "GALLERY";
                    dali.UseEvent = "DALI";
                });
            Application.LoadLevel("MAIN_GALLERY");
            Host.Run(0.1f);
            FMODsound_DALI.dali_on = true;
            Host.Run(0.1f);
            FMOD.Event dali = Event("GALLERY", "DALI");
            Assert.True(Playing(dali));
            // In MAIN_GALLERY the DALI sound's instance stands at (-2, 1, 2.75).
            Assert.Equal(new Vector3(-2, 1, 2.75f), FMODsound_DALI.instance_DALI.transform.position);

            Application.LoadLevel("MONA_ROOM");
            Host.Run(0.1f);
            Assert.True(Playing(dali));
            // After the move to MONA_ROOM the same event keeps playing, and the instance is moved
            // to (-2, 1, -9.25).
            Assert.Equal(new Vector3(-2, 1, -9.25f), FMODsound_DALI.instance_DALI.transform.position);
            FMODsound_DALI.dali_off = true;
            Host.Run(0.1f);
            Assert.False(Playing(dali));
            // The off flag is cleared once it has stopped the event.
            Assert.False(FMODsound_DALI.dali_off);
            AssertNoException();
        }

        [Fact]
        public void EmittersWithoutSoundControlLogTheirErrorAndRemoveThemselves()
        {
            System.Type[] emitters = { typeof(FMODsound_PICASSO), typeof(FMODsound_football), typeof(FMODsound_techno), typeof(FMODsound_robin),
                typeof(FMODsound_robin_grave), typeof(FMODsound_crowd), typeof(FMODsound_SHOP_MUS), typeof(FMODsound_car), typeof(FMODsound_STARRY) };
            Host.Register("MAIN_GALLERY", () =>
            {
                new GameObject("PLAYER").tag = "PLAYER";
                // Only a tagged player is created, with no sound control, so each emitter starts
                // without the FMOD system it looks for.
                foreach (System.Type emitter in emitters) new GameObject(emitter.Name).AddComponent(emitter);
            });
            Application.LoadLevel("MAIN_GALLERY");
            Host.Run(0.1f);
            foreach (System.Type emitter in emitters)
            {
                // Each emitter must log an error that starts with "Error: FMODsystem for" and ends
                // with its own type name plus " not found!", and must then be gone from the scene.
                Assert.Contains(Host.log, line => line.StartsWith("Error: FMODsystem for") && line.EndsWith(emitter.Name + " not found!"));
                Assert.Null(Object.FindObjectOfType(emitter));
            }
            AssertNoException();
        }

        [Fact]
        public void MusicCueBeginsTakesItsStatusFadesEndsAndIsPreparedAgainAfterADeath()
        {
            Host.Register("CYCLING_TO_SHOP", () =>
            {
                Scenes.SoundControl();
                FMODmusicCC cc = new GameObject("MUSIC_CC").AddComponent<FMODmusicCC>();
                cc.id = 21;
                cc.fade_volume = 0.8f;
                new GameObject("MUSIC_DEATH").AddComponent<FMODmusicDEATH>().id = 60;
            });
            Application.LoadLevel("CYCLING_TO_SHOP");
            Host.Run(0.1f);
            FMODmusicCC.begin_CC = true;
            Host.Run(0.1f);
            Assert.True(CueActive(21));
            float status = 0;
            Music.getParameterValue(1, ref status);
            // When cue 21 begins, its parameter 1 reads 0.5.
            Assert.Equal(0.5f, status);
            FMODmusicCC.CC_STATUS = 1;
            // Setting CC_STATUS to 1 moves parameter 1 to 1 within a 2.1 second run, and in that
            // time the cue's volume reaches its fade_volume of 0.8.
            Host.Run(2.1f);
            Music.getParameterValue(1, ref status);
            Assert.Equal(1f, status);
            Assert.Equal(0.8f, ((FMODmusicCC)Object.FindObjectOfType(typeof(FMODmusicCC))).volume);
            FMODmusicCC.end_CC = true;
            Host.Run(0.1f);
            Assert.False(CueActive(21));

            FMODmusicDEATH.playdeathmus = true;
            Host.Run(0.1f);
            Assert.True(CueActive(60));
            // The reset ends the death cue 60 that is playing and makes cue 21 active again.
            FMODmusicCC.reset_CC = true;
            Host.Run(0.1f);
            Assert.False(CueActive(60));
            Assert.True(CueActive(21));
            AssertNoException();
        }

        [Fact]
        public void ChaseMusicResetPreparesItsOwnCue()
        {
            Host.Register("OUTSIDE_SHOP", () =>
            {
                Scenes.SoundControl();
                FMODmusicBC bc = new GameObject("MUSIC_BC").AddComponent<FMODmusicBC>();
                bc.id = 39;
                bc.fade_volume = 1;
            });
            Application.LoadLevel("OUTSIDE_SHOP");
            Host.Run(0.1f);
            FMODmusicBC.reset_BC = true;
            Host.Run(0.1f);
            Assert.True(CueActive(39));
            // Resetting the bike chase makes only its own cue 39 active, not cue 33.
            Assert.False(CueActive(33));
            AssertNoException();
        }

        /// <summary>
        /// Makes a football room sound in the APARTMENT group at full volume and returns its
        /// GameObject, so that tests can compare instances across loads.
        /// </summary>
        static GameObject Football()
        {
            FMODsound_football football = new GameObject("FOOTBALL").AddComponent<FMODsound_football>();
            football.group = "APARTMENT";
            football.UseEvent = "FOOTBALL_GAME";
            football.volume = 1;
            return football.gameObject;
        }
    }
}
