/*
 * Gives every test class a fresh starting point and shared helpers for building scenes and reading
 * FMOD state. The constructor first calls Host.Reset. On the first test it records every writable
 * static field in the assembly that defines LOGOS, and on every test it writes those recorded
 * values back. It then fixes the Unity random seed. Because those statics are shared across the
 * process, the assembly attribute turns off parallel test runs, so one test's writes cannot leak
 * into another that is running at the same time. The remaining static helpers build triggers and
 * sprites and read event state, parameter values and music cues.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts a new run: a clear engine and the game's statics at their start values.</summary>
    public abstract class GameTest
    {
        /// <summary>
        /// Filled once, during the first test's construction and before any test body has run. It
        /// is keyed by field so that restoring writes each value back to its own field. Only the
        /// reference is kept, so a static array or object whose contents a test changes is restored
        /// as that same object with those changed contents.
        /// </summary>
        static Dictionary<FieldInfo, object> startValues;

        protected GameTest()
        {
            Host.Reset();
            // Only the first construction fills the snapshot; every later one goes straight to the
            // restore loop.
            if (startValues == null)
            {
                startValues = new Dictionary<FieldInfo, object>();
                // Walks every type in the assembly and reads public and non-public statics. It
                // skips const fields (IsLiteral) and readonly fields (IsInitOnly), because
                // SetValue cannot write those back.
                foreach (Type type in typeof(LOGOS).Assembly.GetTypes())
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsLiteral && !f.IsInitOnly) startValues[f] = f.GetValue(null);
            }
            // Runs on every construction, including the first, where it writes back the values
            // just read.
            foreach (KeyValuePair<FieldInfo, object> start in startValues) start.Key.SetValue(null, start.Value);
            // A fixed seed makes UnityEngine.Random repeat the same sequence in every test, so a
            // test that checks randomly placed things sees the same draws each run.
            UnityEngine.Random.seed = 1;
        }

        protected static void AssertNoException()
        {
            // Passes only when no line of Host.log starts with "Exception". Tests call it last, so
            // an error logged at any point of the run fails the test.
            Assert.DoesNotContain(Host.log, line => line.StartsWith("Exception"));
        }

        /// <summary>What a walking scene holds: its sound control, the camera, the player and
        /// MASTER_CONTROL with its prefabs.</summary>
        protected static MASTER_CONTROL Walkable(Vector3 playerAt)
        {
            Play.Scenes.SoundControl();
            Camera camera = Play.Scenes.Camera("CAM1");
            Play.Scenes.Player(playerAt);
            return Play.Scenes.Master(camera);
        }

        protected static GameObject Trigger(string name, string tag, Vector3 position)
        {
            GameObject go = Play.Scenes.Sprite(name, tag, position);
            // As a trigger the object gets OnTriggerEnter/OnTriggerExit messages instead of
            // blocking movement; Cross sends those messages by hand.
            go.AddComponent<BoxCollider>().isTrigger = true;
            return go;
        }

        /// <summary>The physics' part: the player enters or leaves the named trigger.</summary>
        protected static void Cross(string name, string message)
        {
            // Passes the PLAYER-tagged object's collider as the argument, in the same form a
            // trigger callback receives the other collider. If no object has either the name or
            // the tag, this throws a NullReferenceException.
            GameObject.Find(name).SendMessage(message, GameObject.FindWithTag("PLAYER").collider);
        }

        /// <summary>An image sequence on a sprite, its frames loaded from Resources as name/name0000...</summary>
        protected static T Sequence<T>(string name, int frames) where T : MonoBehaviour
        {
            T sequence = Play.Scenes.Sprite(name, "Untagged", new Vector3(0, 5, 0)).AddComponent<T>();
            // The fields are set by name through reflection, so T must have public instance fields
            // folderName, imageSequenceName and numberOfFrames. Otherwise GetField returns null
            // and SetValue throws.
            typeof(T).GetField("folderName").SetValue(sequence, name);
            typeof(T).GetField("imageSequenceName").SetValue(sequence, name);
            typeof(T).GetField("numberOfFrames").SetValue(sequence, frames);
            return sequence;
        }

        protected static FMOD.Event Event(string group, string name)
        {
            FMOD.EventGroup g = null;
            FMOD.Event e = null;
            // The result codes are not checked, so a missing group or event shows up as a
            // NullReferenceException on the following call.
            FMODsystem.eventsystem.getGroup(group, false, ref g);
            g.getEvent(name, FMOD.EVENT_MODE.USERDSP, ref e);
            return e;
        }

        protected static bool Playing(FMOD.Event e)
        {
            FMOD.EVENT_STATE state = 0;
            e.getState(ref state);
            // This is an equality test against exactly PLAYING combined with CHANNELSACTIVE. A
            // state carrying any other flag, or only one of the two, counts as not playing.
            return state == (FMOD.EVENT_STATE.PLAYING | FMOD.EVENT_STATE.CHANNELSACTIVE);
        }

        protected static float Value(FMOD.Event e, string parameter)
        {
            FMOD.EventParameter p = null;
            float value = 0;
            e.getParameter(parameter, ref p);
            p.getValue(ref value);
            return value;
        }

        protected static FMOD.MusicSystem Music
        {
            get
            {
                FMOD.MusicSystem music = null;
                FMODsystem.eventsystem.getMusicSystem(ref music);
                return music;
            }
        }

        protected static bool CueActive(uint id)
        {
            FMOD.MusicPrompt cue = null;
            bool active = false;
            // Fetches the cue for the given id from the event system's music system; isActive then
            // reports whether that cue is currently active.
            Music.prepareCue(id, ref cue);
            cue.isActive(ref active);
            return active;
        }
    }
}
