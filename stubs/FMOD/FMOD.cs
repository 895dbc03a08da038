// Plain stand-in for the FMOD Ex event system, which no registry serves. There is no audio and
// there are no sound banks: every group, event, category and parameter asked for by name exists,
// and each object keeps the state the game's calls set, so the sound logic can be read back
// through FMOD's own getters. Each start, stop, cue begin and cue end prints one line.
using System;
using System.Collections.Generic;

namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_FILE_NOTFOUND,
        ERR_INVALID_HANDLE,
        ERR_INVALID_PARAM,
        ERR_UNINITIALIZED,
    }

    [Flags]
    public enum INITFLAGS : uint
    {
        NORMAL = 0x0,
        ENABLE_PROFILE = 0x20,
        OCCLUSION_LOWPASS = 0x10000,
        SOFTWARE_REVERB_LOWMEM = 0x40000,
    }

    [Flags]
    public enum EVENT_INITFLAGS : uint
    {
        NORMAL = 0x0,
    }

    [Flags]
    public enum EVENT_MODE : uint
    {
        DEFAULT = 0x0,
        USERDSP = 0x100,
    }

    [Flags]
    public enum EVENT_STATE : uint
    {
        READY = 0x1,
        LOADING = 0x2,
        ERROR = 0x4,
        PLAYING = 0x8,
        CHANNELSACTIVE = 0x10,
    }

    public enum EVENT_PITCHUNITS
    {
        RAW,
        OCTAVES,
        SEMITONES,
        TONES,
    }

    public struct VECTOR
    {
        public float x;
        public float y;
        public float z;
    }

    public struct REVERB_PROPERTIES
    {
        public int Instance;
        public int Environment;
        public float EnvDiffusion;
        public int Room;
        public float DecayTime;
    }

    public static class Error
    {
        public static string String(RESULT result)
        {
            switch (result)
            {
                case RESULT.OK: return "No errors.";
                case RESULT.ERR_FILE_NOTFOUND: return "File not found.";
                case RESULT.ERR_INVALID_HANDLE: return "An invalid object handle was used.";
                case RESULT.ERR_INVALID_PARAM: return "An invalid parameter was passed to this function.";
                case RESULT.ERR_UNINITIALIZED: return "This command failed because System::init was not called.";
            }
            return "Unknown error.";
        }
    }

    public static class Event_Factory
    {
        public static RESULT EventSystem_Create(ref EventSystem eventsystem)
        {
            // Only makes a new EventSystem object, whereas FMOD's factory creates a native event
            // system.
            eventsystem = new EventSystem();
            return RESULT.OK;
        }
    }

    /// <summary>A handle the event system gave out; it stops working once the system is released.</summary>
    public abstract class Handle
    {
        internal EventSystem owner;

        protected RESULT Check()
        {
            return owner == null || owner.released ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }
    }

    public class System : Handle
    {
        public int updates;

        public RESULT update()
        {
            // Only counts calls, whereas FMOD's System::update does the low-level sound system's
            // periodic work.
            if (Check() == RESULT.OK) updates++;
            return Check();
        }
    }

    public class DSP : Handle
    {
    }

    public class ChannelGroup : Handle
    {
    }

    public class EventSystem
    {
        internal bool released;
        bool initialised;
        string mediaPath = "";
        readonly System system = new System();
        readonly Dictionary<string, EventGroup> groups = new Dictionary<string, EventGroup>();
        readonly Dictionary<string, EventCategory> categories = new Dictionary<string, EventCategory>();
        MusicSystem music;
        readonly Dictionary<int, VECTOR[]> listeners = new Dictionary<int, VECTOR[]>();
        public int numListeners = 1;
        public int updates;
        public readonly List<string> loaded = new List<string>();

        public EventSystem()
        {
            system.owner = this;
        }

        RESULT Check()
        {
            if (released) return RESULT.ERR_INVALID_HANDLE;
            return initialised ? RESULT.OK : RESULT.ERR_UNINITIALIZED;
        }

        public RESULT init(int maxchannels, INITFLAGS flags, IntPtr extradriverdata, EVENT_INITFLAGS eventflags)
        {
            if (released) return RESULT.ERR_INVALID_HANDLE;
            // maxchannels and all flags are ignored and no sound output is opened, whereas FMOD's
            // init sets up the output with them.
            initialised = true;
            return RESULT.OK;
        }

        public RESULT getSystemObject(ref System system)
        {
            system = this.system;
            return released ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setMediaPath(string path)
        {
            mediaPath = path;
            return Check();
        }

        public RESULT load(string name_or_data)
        {
            if (Check() != RESULT.OK) return Check();
            // Only records the path. FMOD reads the event file and fails with ERR_FILE_NOTFOUND
            // when it is missing, a result this load never returns.
            loaded.Add(mediaPath + name_or_data);
            return RESULT.OK;
        }

        public RESULT update()
        {
            // Like System.update, this only counts calls, whereas FMOD's EventSystem::update
            // advances every playing event.
            if (Check() == RESULT.OK) updates++;
            return Check();
        }

        /// <summary>Ends every handle this system gave out: their events stop and their calls fail.</summary>
        public RESULT release()
        {
            if (released) return RESULT.ERR_INVALID_HANDLE;
            foreach (EventGroup g in groups.Values)
                foreach (Event e in g.events.Values)
                    if (e.playing) e.stop(true);
            if (music != null) music.reset();
            released = true;
            return RESULT.OK;
        }

        public RESULT set3DNumListeners(int numlisteners)
        {
            numListeners = numlisteners;
            return Check();
        }

        public RESULT set3DListenerAttributes(int listener, ref VECTOR pos, ref VECTOR vel, ref VECTOR forward, ref VECTOR up)
        {
            if (Check() != RESULT.OK) return Check();
            if (listener < 0 || listener >= numListeners) return RESULT.ERR_INVALID_PARAM;
            listeners[listener] = new[] { pos, vel, forward, up };
            return RESULT.OK;
        }

        public RESULT get3DListenerAttributes(int listener, ref VECTOR pos, ref VECTOR vel, ref VECTOR forward, ref VECTOR up)
        {
            VECTOR[] a;
            if (!listeners.TryGetValue(listener, out a)) return RESULT.ERR_INVALID_PARAM;
            pos = a[0]; vel = a[1]; forward = a[2]; up = a[3];
            return Check();
        }

        public RESULT getGroup(string name, bool cacheevents, ref EventGroup group)
        {
            if (Check() != RESULT.OK) return Check();
            if (!groups.TryGetValue(name ?? "", out group))
                groups[name ?? ""] = group = new EventGroup { owner = this, name = name };
            return RESULT.OK;
        }

        public RESULT getCategory(string name, ref EventCategory category)
        {
            if (Check() != RESULT.OK) return Check();
            if (!categories.TryGetValue(name ?? "", out category))
                categories[name ?? ""] = category = new EventCategory { owner = this };
            return RESULT.OK;
        }

        public RESULT getMusicSystem(ref MusicSystem musicsystem)
        {
            if (Check() != RESULT.OK) return Check();
            if (music == null) music = new MusicSystem { owner = this };
            musicsystem = music;
            return RESULT.OK;
        }

        public RESULT createReverb(ref EventReverb reverb)
        {
            if (Check() != RESULT.OK) return Check();
            reverb = new EventReverb { owner = this };
            return RESULT.OK;
        }

        /// <summary>Looks a preset up by name; the properties carry the preset's index.</summary>
        public RESULT getReverbPreset(string name, ref REVERB_PROPERTIES prop, ref int index)
        {
            if (Check() != RESULT.OK) return Check();
            if (string.IsNullOrEmpty(name)) return RESULT.ERR_INVALID_PARAM;
            // Any non-empty name becomes a preset, numbered in the order first asked for, whereas
            // FMOD looks the name up among the presets its project defines.
            if (!presets.Contains(name)) presets.Add(name);
            index = presets.IndexOf(name);
            prop = new REVERB_PROPERTIES { Instance = 0, Environment = index };
            return RESULT.OK;
        }

        readonly List<string> presets = new List<string>();
    }

    public class EventGroup : Handle
    {
        internal string name;
        internal readonly Dictionary<string, Event> events = new Dictionary<string, Event>();

        public RESULT getEvent(string name, EVENT_MODE mode, ref Event evnt)
        {
            if (Check() != RESULT.OK) return Check();
            if (!events.TryGetValue(name ?? "", out evnt))
                events[name ?? ""] = evnt = new Event { owner = owner, name = name };
            return RESULT.OK;
        }
    }

    public class EventCategory : Handle
    {
    }

    public class Event : Handle
    {
        internal string name;
        internal bool playing;
        float volume = 1;
        float pitch;
        bool paused;
        VECTOR position;
        readonly Dictionary<string, EventParameter> parameters = new Dictionary<string, EventParameter>();
        public int startCount;

        public RESULT start()
        {
            if (Check() != RESULT.OK) return Check();
            playing = true;
            startCount++;
            Console.WriteLine("FMOD: start " + name);
            return RESULT.OK;
        }

        public RESULT stop(bool immediate)
        {
            if (Check() != RESULT.OK) return Check();
            // immediate is ignored and the event always stops at once, whereas in FMOD a false
            // value lets the event fade out first.
            if (playing) Console.WriteLine("FMOD: stop " + name);
            playing = false;
            return RESULT.OK;
        }

        public RESULT getState(ref EVENT_STATE state)
        {
            state = playing ? EVENT_STATE.PLAYING | EVENT_STATE.CHANNELSACTIVE : EVENT_STATE.READY;
            return Check();
        }

        public RESULT setVolume(float volume)
        {
            this.volume = volume;
            return Check();
        }

        public RESULT setPaused(bool paused)
        {
            this.paused = paused;
            return Check();
        }

        public RESULT setPitch(float pitch, EVENT_PITCHUNITS units)
        {
            this.pitch = units == EVENT_PITCHUNITS.SEMITONES ? pitch : units == EVENT_PITCHUNITS.TONES ? pitch * 2 : units == EVENT_PITCHUNITS.OCTAVES ? pitch * 12 : pitch;
            return Check();
        }

        public RESULT set3DAttributes(ref VECTOR position, ref VECTOR velocity, ref VECTOR orientation)
        {
            this.position = position;
            return Check();
        }

        public RESULT getParameter(string name, ref EventParameter parameter)
        {
            if (Check() != RESULT.OK) return Check();
            if (!parameters.TryGetValue(name ?? "", out parameter))
                parameters[name ?? ""] = parameter = new EventParameter { owner = owner };
            return RESULT.OK;
        }
    }

    public class EventParameter : Handle
    {
        float value;
        float min = 0;
        float max = 1;

        public RESULT setValue(float value)
        {
            if (Check() != RESULT.OK) return Check();
            this.value = value;
            if (value > max) max = value;
            if (value < min) min = value;
            return RESULT.OK;
        }

        public RESULT getValue(ref float value)
        {
            value = this.value;
            return Check();
        }

        public RESULT getRange(ref float rangemin, ref float rangemax)
        {
            rangemin = min;
            rangemax = max;
            return Check();
        }
    }

    public class MusicSystem : Handle
    {
        readonly Dictionary<uint, MusicPrompt> cues = new Dictionary<uint, MusicPrompt>();
        readonly Dictionary<uint, float> parameterValues = new Dictionary<uint, float>();
        float volume = 1;

        public RESULT prepareCue(uint id, ref MusicPrompt prompt)
        {
            if (Check() != RESULT.OK) return Check();
            if (!cues.TryGetValue(id, out prompt))
                cues[id] = prompt = new MusicPrompt { owner = owner, id = id };
            return RESULT.OK;
        }

        /// <summary>Ends every cue and returns the parameters to their start.</summary>
        public RESULT reset()
        {
            foreach (MusicPrompt cue in cues.Values)
                if (cue.active) cue.end();
            parameterValues.Clear();
            return Check();
        }

        public RESULT setVolume(float volume)
        {
            this.volume = volume;
            return Check();
        }

        public RESULT setParameterValue(uint id, float value)
        {
            parameterValues[id] = value;
            return Check();
        }

        public RESULT getParameterValue(uint id, ref float value)
        {
            parameterValues.TryGetValue(id, out value);
            return Check();
        }
    }

    public class MusicPrompt : Handle
    {
        internal uint id;
        internal bool active;

        public RESULT begin()
        {
            if (Check() != RESULT.OK) return Check();
            active = true;
            Console.WriteLine("FMOD: cue " + id + " begin");
            return RESULT.OK;
        }

        public RESULT end()
        {
            if (active) Console.WriteLine("FMOD: cue " + id + " end");
            active = false;
            return Check();
        }

        public RESULT isActive(ref bool active)
        {
            active = this.active;
            return Check();
        }
    }

    public class EventReverb : Handle
    {
        REVERB_PROPERTIES properties;
        VECTOR position;
        float mindistance;
        float maxdistance;

        public RESULT setProperties(ref REVERB_PROPERTIES properties)
        {
            this.properties = properties;
            return Check();
        }

        public RESULT set3DAttributes(ref VECTOR position, float mindistance, float maxdistance)
        {
            this.position = position;
            this.mindistance = mindistance;
            this.maxdistance = maxdistance;
            return Check();
        }

        public RESULT get3DAttributes(ref VECTOR position, ref float mindistance, ref float maxdistance)
        {
            position = this.position;
            mindistance = this.mindistance;
            maxdistance = this.maxdistance;
            return Check();
        }

        /// <summary>Frees the reverb; its handle stops working.</summary>
        public RESULT release()
        {
            RESULT result = Check();
            owner = null;
            return result;
        }
    }
}
