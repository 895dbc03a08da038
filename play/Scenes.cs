/*
 * Builds the objects of three scenes in code. Register hands each scene name to Host together with
 * a method that creates that scene's objects, tags and components. Sprite and Camera give the
 * shared shapes: a renderer with a material named after its object, and a camera looking down.
 * Player, Master, Icon and Bicycle assemble heavier pieces, and the last three pass Host.Prefab a
 * method that fills in a prefab object. The names and tags chosen here are the ones looked up
 * elsewhere, such as LOGOS, PRESS_START and PLAYER in Program.Report, so renaming one breaks that
 * lookup.
 */
using UnityEngine;

namespace Play
{
    /// <summary>The host's part: what the first scenes hold, the objects and tags their scripts
    /// look up, with blank placeholder materials for the missing art.</summary>
    public static class Scenes
    {
        public const string First = "LOGOS";

        public static void Register()
        {
            // Program.Main loads Scenes.First, so the method registered under it builds the
            // opening scene.
            Host.Register(First, Logos);
            Host.Register("TITLE_SCREEN", TitleScreen);
            Host.Register("APARTMENT", Apartment);
        }

        /// <summary>A scene object facing the camera, as the scenes place their sprites.</summary>
        public static GameObject Sprite(string name, string tag, Vector3 position)
        {
            GameObject go = new GameObject(name);
            go.tag = tag;
            go.transform.position = position;
            go.transform.rotation = Quaternion.Euler(0, 180, 0);
            // Assigning material stores this very Material as both shared and instance, so the
            // renderer keeps it rather than a copy.
            go.AddComponent<Renderer>().material = new Material(name);
            return go;
        }

        /// <summary>An orthographic camera above the floor, looking down with +z up the screen.</summary>
        public static Camera Camera(string name)
        {
            GameObject go = new GameObject(name);
            go.tag = "MainCamera";
            // Ten units above the origin and turned 90 degrees about x, so the camera looks
            // straight down at the sprites placed at y 1.
            go.transform.position = new Vector3(0, 10, 0);
            go.transform.rotation = Quaternion.Euler(90, 0, 0);
            Camera camera = go.AddComponent<Camera>();
            // Every camera built here also carries a test component.
            go.AddComponent<test>();
            return camera;
        }

        /// <summary>The object tagged FMOD_SOUND_CONTROL that every scene holds; the first one is kept.</summary>
        public static void SoundControl()
        {
            GameObject control = new GameObject("FMOD_SOUND_CONTROL");
            control.tag = "FMOD_SOUND_CONTROL";
            control.AddComponent<FMODsystem>();
        }

        public static T Sound<T>(string name, string group, string useEvent) where T : FMODsound
        {
            T sound = new GameObject(name).AddComponent<T>();
            sound.group = group;
            sound.UseEvent = useEvent;
            sound.volume = sound.fade_volume = 1;
            return sound;
        }

        static void Logos()
        {
            Camera("Main Camera");
            Material[] logos = { new Material("LOGO_1"), new Material("LOGO_2"), new Material("LOGO_3") };
            // Alpha 0 makes all three logos start fully transparent; Program.Report prints the
            // alpha of the LOGOS object's material, so any fade can be followed there.
            foreach (Material logo in logos) logo.color = new Color(1, 1, 1, 0);
            // The LOGOS object keeps its own material and also receives the three logo materials
            // in its LOGOS component.
            Sprite("LOGOS", "Untagged", new Vector3(0, 1, 0)).AddComponent<LOGOS>().materials = logos;
        }

        static void TitleScreen()
        {
            new GameObject("RESET_STATIC_VARIABLES").AddComponent<RESET_STATIC_VARIABLES>();
            SoundControl();
            GameObject game = new GameObject("GAME_CONTROL");
            game.AddComponent<DONT_DESTROY>();
            game.AddComponent<FULLSCREEN>();
            new GameObject("CLEAN_UP").AddComponent<CLEAN_UP>();
            new GameObject("MASTER_CONTROL").AddComponent<MASTER_CONTROL>();
            new GameObject("FADE_LEVEL_IN").AddComponent<FADE_LEVEL_IN>();
            Camera("Main Camera");
            // Kept in a variable because PLAYER_SELECT is handed this object; Report prints its
            // _MainTex offset y as the frame.
            GameObject pressStart = Sprite("PRESS_START", "Untagged", new Vector3(0, 1, -2));
            pressStart.AddComponent<PRESS_START>();
            Sprite("PLAYER_SELECT", "Untagged", new Vector3(0, 1, 0)).AddComponent<PLAYER_SELECT>().press_start_obj = pressStart;
            GameObject arrows = Sprite("HINT_ARROWS", "Untagged", new Vector3(0, 1, 1));
            // The HINT_ARROWS component's milk field points back at its own object.
            arrows.AddComponent<HINT_ARROWS>().milk = arrows;
            FMODmusicINTRO intro = new GameObject("FMOD_MUSIC_INTRO").AddComponent<FMODmusicINTRO>();
            intro.id = 19;
            intro.fade_volume = 1;
            Sound<FMODsound>("FMOD_PLAYER_SELECT", "TITLE", "PLAYER_SELECT");
        }

        static void Apartment()
        {
            SoundControl();
            new GameObject("CLEAN_UP").AddComponent<CLEAN_UP>();
            Camera camera = Camera("Main Camera");
            // The player starts at x 1, on the same height as the other sprites.
            GameObject player = Player(new Vector3(1, 1, 0));
            player.AddComponent<FMODPlayer>().facing = player;
            CAMERA_FOLLOW follow = camera.gameObject.AddComponent<CAMERA_FOLLOW>();
            // CAMERA_FOLLOW sits on the camera's object and is given both the player's transform
            // and the camera itself.
            follow.target = player.transform;
            follow.camcam = camera;
            // Parenting the walking sound under the player's transform makes it follow the player.
            Sound<FMODsound>("FMOD_WALKING", "PLAYER", "WALKING").transform.parent = player.transform;
            // Set up as Sound would, with group APARTMENT, event TECHNO and both volumes at 1,
            // plus the TECHNO tag.
            FMODsound_techno techno = new GameObject("TECHNO").AddComponent<FMODsound_techno>();
            techno.tag = "TECHNO";
            techno.group = "APARTMENT";
            techno.UseEvent = "TECHNO";
            techno.volume = techno.fade_volume = 1;
            // A bare object carrying just the TEXT_CONTROL tag.
            new GameObject("TEXT_CONTROL").tag = "TEXT_CONTROL";
            // Built after the camera and the techno object, both of which it is handed.
            Master(camera).techno_pos = techno.transform;
        }

        /// <summary>The player as the walking scenes hold it.</summary>
        public static GameObject Player(Vector3 position)
        {
            GameObject player = Sprite("PLAYER", "PLAYER", position);
            // The collider, rigidbody and animation are in place before PLAYER_SCRIPT is added.
            player.AddComponent<BoxCollider>();
            player.AddComponent<Rigidbody>();
            player.AddComponent<Animation>();
            player.AddComponent<PLAYER_SCRIPT>();
            return player;
        }

        /// <summary>MASTER_CONTROL with the prefabs it instantiates: icons under the camera, bikes, the banana.</summary>
        public static MASTER_CONTROL Master(Camera camera)
        {
            MASTER_CONTROL master = new GameObject("MASTER_CONTROL").AddComponent<MASTER_CONTROL>();
            master.iconparent = camera;
            master.milkicon_prefab = Icon("MILK_ICON");
            master.ticketicon_prefab = Icon("TICKET_ICON");
            master.keyicon_prefab = Icon("KEYS_ICON");
            master.fiveicon_prefab = Icon("FIVE_ICON");
            master.threeicon_prefab = Icon("THREE_ICON");
            master.eighticon_prefab = Icon("EIGHT_ICON");
            master.prefab = Bicycle("BICYCLE");
            master.oldbike_prefab = Bicycle("OLD_BICYCLE");
            // Host.Prefab gets a name and a method that fills the given object with tag, renderer
            // and script.
            master.banana_prefab = Host.Prefab("BANANA", banana =>
            {
                banana.tag = "BANANA";
                banana.AddComponent<Renderer>().material = new Material("BANANA");
                banana.AddComponent<BANANA_SCRIPT>();
            });
            return master;
        }

        static GameObject Icon(string tag)
        {
            return Host.Prefab(tag, icon =>
            {
                // Each icon's tag is the same string as its prefab name; for example,
                // Icon("KEYS_ICON") gives a prefab tagged KEYS_ICON.
                icon.tag = tag;
                icon.AddComponent<Renderer>().material = new Material(tag);
            });
        }

        static GameObject Bicycle(string name)
        {
            return Host.Prefab(name, bike =>
            {
                // Both bicycles get the BICYCLE tag and BICYCLE_SCRIPT whatever their name; only
                // the material name tells them apart.
                bike.tag = "BICYCLE";
                bike.AddComponent<Renderer>().material = new Material(name);
                // A trigger collider, unlike the player's BoxCollider, whose isTrigger stays
                // false.
                bike.AddComponent<BoxCollider>().isTrigger = true;
                bike.AddComponent<BICYCLE_SCRIPT>();
            });
        }
    }
}
