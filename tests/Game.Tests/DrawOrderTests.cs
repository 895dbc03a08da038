/*
 * Tests for sprite layer assignment, which sets draw order. The first test loads a gallery where
 * LAYER_ALLOCATION assigns layers by depth to five statues, the real player and a placeholder,
 * then checks that a player and statue swap layers as the player moves past. The second test
 * places one object per layer-switch type at the origin and checks the layer each gives on either
 * side of its axis.
 */
using System;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Draw order.</summary>
    public class DrawOrderTests : GameTest
    {
        [Fact]
        public void GalleryObjectsTakeLayersByDepthWithTheRealPlayerAndTheOrderChangesAsThePlayerPasses()
        {
            // Captured by the builder lambda so the test can read the statues' layers after the
            // level loads.
            GameObject[] statues = new GameObject[5];
            Host.Register("MAIN_GALLERY", () =>
            {
                Scenes.Camera("CAM1");
                Scenes.Player(new Vector3(0, 1, 0));
                // Statue i is at x = i with these depths. The player at z = 0 falls between statue
                // 2 (z = 1) and statue 3 (z = -1).
                float[] depths = { 3, 2, 1, -1, -2 };
                for (int i = 0; i < 5; i++) statues[i] = Scenes.Sprite("STATUE_" + i, "Untagged", new Vector3(i, 1, depths[i]));
                Scenes.Sprite("PLAYER_PLACEHOLDER", "PLAYER_PLACEHOLDER", new Vector3(0, 1, 20));
                Scenes.Sprite("CART_PLACEHOLDER", "CART_PLACEHOLDER", new Vector3(0, 1, 10));
                Scenes.Sprite("JANITOR_PLACEHOLDER", "JANITOR_PLACEHOLDER", new Vector3(0, 1, 9));
                LAYER_ALLOCATION layers = new GameObject("LAYER_ALLOCATION").AddComponent<LAYER_ALLOCATION>();
                // Eight slots, of which only the first five are filled with statues; the last
                // three stay null.
                layers.objects = new GameObject[8];
                Array.Copy(statues, layers.objects, 5);
            });
            Application.LoadLevel("MAIN_GALLERY");
            Host.Run(0.1f);
            GameObject player = GameObject.FindWithTag("PLAYER");
            // Layers rise as depth falls, and the player takes the slot in between: z 3, 2, 1 give
            // 16, 17, 18, the player gets 19, and z -1, -2 give 20, 21. The cart placeholder gets
            // 14.
            Assert.Equal(new[] { 16, 17, 18, 20, 21 }, Array.ConvertAll(statues, s => s.layer));
            Assert.Equal(19, player.layer);
            Assert.Equal(14, GameObject.FindWithTag("CART_PLACEHOLDER").layer);

            // Holding Vertical for 1 s moves the player past statue 2 at z = 1, so the two swap
            // layers 18 and 19.
            Host.SetAxis("Vertical", 1);
            Host.Run(1f);
            Host.SetAxis("Vertical", 0);
            Host.Step(0.02f);
            Assert.Equal(18, player.layer);
            Assert.Equal(19, statues[2].layer);
            AssertNoException();
        }

        /// <summary>A switch, the axis it watches, and the layers it gives on the near and far side.</summary>
        static readonly object[][] Switches =
        {
            new object[] { typeof(LAYER_SWITCH), 2, 15, 17 },
            new object[] { typeof(LAYER_SWITCH_HORIZONTAL_LEFT), 0, 21, 14 },
            new object[] { typeof(LAYER_SWITCH_HORIZONTAL_RIGHT), 0, 14, 21 },
            new object[] { typeof(LAYER_SWITCH_MAIN_GALLERY), 2, 14, 21 },
            new object[] { typeof(LAYER_SWITCH_VERTICAL_TOP), 2, 14, 21 },
            new object[] { typeof(LAYER_SWITCH_VERTICAL_BOT), 2, 21, 14 },
            new object[] { typeof(LAYER_SWITCH_OVERLAP), 2, 15, 15 },
            new object[] { typeof(BICYCLE_LAYER_SWITCH), 2, 8, 10 },
            new object[] { typeof(FLOWERS_LAYER_SWITCH), 2, 8, 10 },
            new object[] { typeof(GRAVE_LAYER_SWITCH), 2, 8, 10 },
        };

        [Fact]
        public void EachLayerSwitchPutsItsObjectBehindOrInFrontAsThePlayerCrossesItsLine()
        {
            // Every switch sits at the origin. LAYER_SWITCH_OVERLAP also needs the player and an
            // occluded object at z = 5, and it expects layer 15 on both sides.
            Host.Register("HALLWAY", () =>
            {
                GameObject player = Scenes.Sprite("PLAYER", "PLAYER", new Vector3(-1, 1, -1));
                foreach (object[] row in Switches)
                {
                    Type type = (Type)row[0];
                    Component script = Scenes.Sprite(type.Name, "Untagged", new Vector3(0, 1, 0)).AddComponent(type);
                    if (script is LAYER_SWITCH_OVERLAP)
                    {
                        ((LAYER_SWITCH_OVERLAP)script).player = player;
                        ((LAYER_SWITCH_OVERLAP)script).occluded = new GameObject("OCCLUDED");
                        ((LAYER_SWITCH_OVERLAP)script).occluded.transform.position = new Vector3(0, 1, 5);
                    }
                }
            });
            Application.LoadLevel("HALLWAY");
            Host.Step(0.02f);
            GameObject playerObject = GameObject.FindWithTag("PLAYER");
            // Two positions that are on the near side of every switch axis, then on the far side.
            // For example, LAYER_SWITCH_HORIZONTAL_LEFT must give 21 at x = -1 and 14 at x = 1.
            foreach (Vector3 at in new[] { new Vector3(-1, 1, -1), new Vector3(1, 1, 1) })
            {
                playerObject.transform.position = at;
                Host.Step(0.02f);
                foreach (object[] row in Switches)
                {
                    int axis = (int)row[1];
                    bool far = (axis == 0 ? at.x : at.z) > 0;
                    Assert.Equal((int)row[far ? 3 : 2], GameObject.Find(((Type)row[0]).Name).layer);
                }
            }
            AssertNoException();
        }
    }
}
