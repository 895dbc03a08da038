/*
 * Drives the game from standard input. It registers the scenes, loads the first one and runs one
 * frame, then reads one command per line until input ends or Host.quit is set. Direction words set
 * the two axes and run a frame, key words hold a key down for one frame, and wait runs many
 * frames. After key presses, and during waits, Report builds a one-line summary of the scene. It
 * prints that line only when it differs from the last one, which is kept in the shared field
 * shown.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Play
{
    /// <summary>The host's part of a start: loads the first scene, reads typed lines as the keyboard
    /// and runs the game's frames, 50 to a game second, printing what the game logs.</summary>
    public static class Program
    {
        const float Frame = 0.02f;

        public static void Main()
        {
            Host.output = Console.WriteLine;
            Scenes.Register();
            Application.LoadLevel(Scenes.First);
            Host.Step(Frame);
            string line;
            // Host.quit is tested before the next read, so once a frame sets it no further line is
            // consumed.
            while (!Host.quit && (line = Console.ReadLine()) != null)
            {
                // Runs of spaces give no empty words, so a blank or all-space line yields zero
                // words and is skipped. Words after the first are ignored except by wait.
                string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                float seconds;
                switch (words[0])
                {
                    case "left": Hold(-1, 0); break;
                    case "right": Hold(1, 0); break;
                    case "up": Hold(0, 1); break;
                    case "down": Hold(0, -1); break;
                    case "stop": Hold(0, 0); break;
                    case "jump": Press("Jump"); break;
                    case "fire1": Press("Fire1"); break;
                    case "fire2": Press("Fire2"); break;
                    case "f": Press("f"); break;
                    case "escape": Press("escape"); break;
                    case "wait":
                        // Needs exactly one number after wait, parsed with the invariant culture,
                        // so a point is the decimal mark whatever the machine's locale.
                        if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                            Wait(seconds);
                        else Console.WriteLine("wait needs a number of seconds: " + line);
                        break;
                    default:
                        Console.WriteLine("Unknown word, skipped: " + line);
                        break;
                }
            }
            Console.WriteLine(Host.quit ? "The game quit." : "End of input.");
        }

        /// <summary>Holds the arrow keys as the Horizontal and Vertical axes, then runs a frame.</summary>
        static void Hold(float horizontal, float vertical)
        {
            Host.SetAxis("Horizontal", horizontal);
            Host.SetAxis("Vertical", vertical);
            // Unlike Press, no Report follows, so a change of direction shows only at the next key
            // press or wait.
            Host.Step(Frame);
        }

        /// <summary>A key typed: down for one frame.</summary>
        static void Press(string name)
        {
            Host.Press(name);
            Host.Step(Frame);
            Report();
        }

        /// <summary>Runs the game for the given time, printing what is on screen each half second
        /// when it has changed.</summary>
        static void Wait(float seconds)
        {
            // Rounds to whole frames. For example, wait 1.2 gives 1.2 / 0.02 = 60 frames, and a
            // time under half a frame gives 0 and runs nothing.
            int frames = (int)Math.Round(seconds / Frame);
            for (int i = 1; i <= frames && !Host.quit; i++)
            {
                Host.Step(Frame);
                // Reports every 25 frames, which is half a game second, and on the last frame. For
                // 60 frames that is at 25, 50 and 60; a quit ends the loop early and skips the
                // final report.
                if (i % 25 == 0 || i == frames) Report();
            }
        }

        /// <summary>
        /// The last state Report built, shared by Press and Wait, so an unchanged screen prints
        /// nothing.
        /// </summary>
        static string shown;

        static void Report()
        {
            string state = Application.loadedLevelName;
            GameObject logo = GameObject.Find("LOGOS");
            if (logo != null)
                state += string.Format(CultureInfo.InvariantCulture, ", {0} alpha {1:F1}", logo.renderer.material.name, logo.renderer.material.color.a);
            GameObject pressStart = GameObject.Find("PRESS_START");
            if (pressStart != null)
                state += ", PRESS START frame " + pressStart.renderer.material.GetTextureOffset("_MainTex").y;
            if (MASTER_CONTROL.player_select != null) state += ", choice " + MASTER_CONTROL.player_select;
            GameObject player = GameObject.FindWithTag("PLAYER");
            if (player != null) state += ", PLAYER at " + player.transform.position;
            if (Screen.fullScreen) state += ", full screen";
            // shown is updated whether or not a line was printed; the time is printed with one
            // decimal, such as [1.5 s].
            if (state != shown) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:F1} s] {1}", Time.time, state));
            shown = state;
        }
    }
}
