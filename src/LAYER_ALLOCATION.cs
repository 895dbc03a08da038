/*
 * Each frame, ranks a scene's listed objects by depth and puts each on a layer from 14 upward,
 * with the largest adjusted z on 14. Update first fills the trailing entries of objects, per
 * scene, with whichever tagged object is present, or else with the object carrying the matching
 * placeholder tag. It then stores each entry's z plus its tweek offset in intArray, keeps an
 * unsorted copy in intArraytweeked, sorts intArray largest first and sets each layer to 14 plus
 * the rank where the object's own depth is found. In some scenes, CAR_TOP and CAR_BOT objects then
 * copy the layer of a fixed entry. Awake sizes the arrays first.
 */
using System;
using UnityEngine;

[Serializable]
public class LAYER_ALLOCATION : MonoBehaviour
{
    /// <summary>
    /// Ranking depends on the index of each entry: index i gets the offset tweek(i+1), and the
    /// car-layer copies read fixed indices. The trailing entries that a scene's branch writes are
    /// overwritten in Update, so whatever the inspector assigns there is replaced.
    /// </summary>
    public GameObject[] objects;

    /// <summary>
    /// Holds each entry's adjusted z and is then sorted in place largest first. After Update, index
    /// i holds the i-th largest value and no longer lines up with objects.
    /// </summary>
    public float[] intArray;

    /// <summary>
    /// Holds the adjusted depths in object order, copied before the sort so each object can find
    /// its rank. Only the indices that a scene's depth block writes are refreshed; the rest keep
    /// their last value, which is zero at start.
    /// </summary>
    public float[] intArraytweeked;

    /// <summary>
    /// Captured once in Awake. It sizes both arrays and addresses the trailing slots from the end,
    /// with objlength - 1 being the last entry.
    /// </summary>
    private int objlength;

    /// <summary>
    /// tweek1 to tweek8 are added to the z of objects[0] to objects[7] before ranking, which
    /// changes where an entry sorts without moving the object. For example, z 3.0 with tweek1 0.5
    /// ranks as 3.5, sorts ahead of an unadjusted 3.2 and takes the lower layer.
    /// </summary>
    public float tweek1;

    public float tweek2;

    public float tweek3;

    public float tweek4;

    public float tweek5;

    public float tweek6;

    public float tweek7;

    public float tweek8;

    private GameObject JJ;

    private GameObject kk;

    private GameObject LL;

    private GameObject MM;

    /// <summary>
    /// Must run before Update, because every array access there relies on these lengths matching
    /// objects.
    /// </summary>
    public void Awake()
    {
        objlength = (objects).Length;
        intArray = new float[objlength];
        intArraytweeked = new float[objlength];
    }

    /// <summary>
    /// Works in three stages, in this order: pick the objects for this scene's trailing slots,
    /// rebuild the adjusted depths, then rank and set layers. Any placeholder fallback needs that
    /// placeholder tag to exist in the scene, since its transform is read straight away.
    /// </summary>
    public void Update()
    {
        // Scenes outside this list, APARTMENT and HALLWAY among them, share one layout: the player
        // at objlength - 2 and the bicycle at objlength - 1. Each listed scene has its own branch
        // below.
        if (Application.loadedLevelName != "CYCLING_TO_SHOP" && Application.loadedLevelName != "CYCLING_AFTER_THIEF" && Application.loadedLevelName != "OUTSIDE_APART" && Application.loadedLevelName != "OUTSIDE_G&M" && Application.loadedLevelName != "SCULPT_ROOM" && Application.loadedLevelName != "MAIN_GALLERY" && Application.loadedLevelName != "OUTSIDE_SHOP")
        {
            // The placeholder checks come before the live-object checks further down, so a live
            // object found later in the frame replaces the placeholder in the slot.
            if (Application.loadedLevelName == "APARTMENT")
            {
                if ((MASTER_CONTROL.player_select == "BANANA") && GameObject.FindWithTag("BANANA") == null)
                {
                    JJ = GameObject.FindWithTag("PLAYER_PLACEHOLDER");
                    // The scene's depth block further down overwrites this depth before the sort
                    // in APARTMENT, so it only holds until then.
                    objects[objlength - 2] = JJ;
                    intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
                }
            }
            if (Application.loadedLevelName == "APARTMENT")
            {
                // In APARTMENT, a missing PLAYER brings in the placeholder only when player_select
                // is PLAYER. With a selection that is neither PLAYER nor BANANA, the slot keeps
                // what it held before.
                if ((MASTER_CONTROL.player_select == "PLAYER") && GameObject.FindWithTag("PLAYER") == null)
                {
                    JJ = GameObject.FindWithTag("PLAYER_PLACEHOLDER");
                    objects[objlength - 2] = JJ;
                    intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
                }
            }
            // Outside APARTMENT the selection is not consulted: a missing PLAYER always brings in
            // PLAYER_PLACEHOLDER.
            if (Application.loadedLevelName != "APARTMENT")
            {
                if (GameObject.FindWithTag("PLAYER") == null)
                {
                    JJ = GameObject.FindWithTag("PLAYER_PLACEHOLDER");
                    objects[objlength - 2] = JJ;
                    intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
                }
            }
            // The two bicycle checks are exclusive, so exactly one of BICYCLE or BIKE_PLACEHOLDER
            // fills objlength - 1 every frame.
            if (GameObject.FindWithTag("BICYCLE")==null)
            {
                kk = GameObject.FindWithTag("BIKE_PLACEHOLDER");
                objects[objlength - 1] = kk;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
            if (GameObject.FindWithTag("BICYCLE") != null)
            {
                kk = GameObject.FindWithTag("BICYCLE");
                objects[objlength - 1] = kk;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
            // With BANANA chosen and present, the banana takes the player slot. However, the
            // PLAYER check after it ignores the selection, so a PLAYER-tagged object, if one
            // exists, replaces the banana.
            if (Application.loadedLevelName == "APARTMENT")
            {
                if ((MASTER_CONTROL.player_select == "BANANA") && GameObject.FindWithTag("BANANA") != null)
                {
                    JJ = GameObject.FindWithTag("BANANA");
                    objects[objlength-2] = JJ;
                    intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
                }
            }
            if (Application.loadedLevelName == "APARTMENT")
            {
                if (GameObject.FindWithTag("PLAYER") != null)
                {
                    JJ = GameObject.FindWithTag("PLAYER");
                    objects[objlength-2] = JJ;
                    intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
                }
            }
            if (Application.loadedLevelName != "APARTMENT")
            {
                if (GameObject.FindWithTag("PLAYER") != null)
                {
                    JJ = GameObject.FindWithTag("PLAYER");
                    objects[objlength-2] = JJ;
                    intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
                }
            }
        }
        else if (Application.loadedLevelName == "OUTSIDE_APART")
        {
            // Layout here is PLAYER at objlength - 3, BICYCLE at - 2 and CAR_TOP at - 1. All
            // placeholder checks run first, so the live objects override them. With eight entries,
            // these slots are indices 5, 6 and 7.
            if (GameObject.FindWithTag("PLAYER") == null)
            {
                JJ = GameObject.FindWithTag("PLAYER_PLACEHOLDER");
                objects[objlength - 3] = JJ;
                intArray[objlength - 3] = objects[objlength - 3].transform.position.z;
            }
            if (GameObject.FindWithTag("BICYCLE") == null)
            {
                kk = GameObject.FindWithTag("BIKE_PLACEHOLDER");
                objects[objlength - 2] = kk;
                intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
            }
            if (GameObject.FindWithTag("CAR_TOP") == null)
            {
                LL = GameObject.FindWithTag("CAR_TOP_PLACEHOLDER");
                objects[objlength - 1] = LL;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
            if (GameObject.FindWithTag("PLAYER") != null)
            {
                JJ = GameObject.FindWithTag("PLAYER");
                objects[objlength - 3] = JJ;
                intArray[objlength - 3] = objects[objlength - 3].transform.position.z;
            }
            if (GameObject.FindWithTag("BICYCLE") != null)
            {
                kk = GameObject.FindWithTag("BICYCLE");
                objects[objlength - 2] = kk;
                intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
            }
            if (GameObject.FindWithTag("CAR_TOP") != null)
            {
                LL = GameObject.FindWithTag("CAR_TOP");
                objects[objlength - 1] = LL;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
        }
        else if (Application.loadedLevelName == "CYCLING_TO_SHOP")
        {
            // Two slots: CAR_TOP or CAR_TOP_PLACEHOLDER at objlength - 2, and CAR_BOT or
            // CAR_BOT_PLACEHOLDER at objlength - 1. With six entries these are indices 4 and 5,
            // which the car-layer copy near the end reads.
            if (GameObject.FindWithTag("CAR_TOP") == null)
            {
                JJ = GameObject.FindWithTag("CAR_TOP_PLACEHOLDER");
                objects[objlength - 2] = JJ;
                intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
            }
            else
            {
                if (GameObject.FindWithTag("CAR_TOP") != null)
                {
                    JJ = GameObject.FindWithTag("CAR_TOP");
                    objects[objlength - 2] = JJ;
                    intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
                }
            }
            if (GameObject.FindWithTag("CAR_BOT") == null)
            {
                kk = GameObject.FindWithTag("CAR_BOT_PLACEHOLDER");
                objects[objlength - 1] = kk;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
            else
            {
                if (GameObject.FindWithTag("CAR_BOT") != null)
                {
                    kk = GameObject.FindWithTag("CAR_BOT");
                    objects[objlength - 1] = kk;
                    intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
                }
            }
        }
        else if (Application.loadedLevelName == "CYCLING_AFTER_THIEF")
        {
            // PIANO sits at objlength - 3, CAR_TOP at - 2 and CAR_BOT at - 1, each falling back to
            // its placeholder tag. With seven entries these are indices 4, 5 and 6, and the car
            // copy near the end reads 5 and 6.
            if (GameObject.FindWithTag("PIANO") == null)
            {
                LL = GameObject.FindWithTag("PIANO_PLACEHOLDER");
                objects[objlength - 3] = LL;
                intArray[objlength - 3] = objects[objlength - 3].transform.position.z;
            }
            else
            {
                if (GameObject.FindWithTag("PIANO") != null)
                {
                    LL = GameObject.FindWithTag("PIANO");
                    objects[objlength - 3] = LL;
                    intArray[objlength - 3] = objects[objlength - 3].transform.position.z;
                }
            }
            if (GameObject.FindWithTag("CAR_TOP") == null)
            {
                JJ = GameObject.FindWithTag("CAR_TOP_PLACEHOLDER");
                objects[objlength - 2] = JJ;
                intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
            }
            else
            {
                if (GameObject.FindWithTag("CAR_TOP") != null)
                {
                    JJ = GameObject.FindWithTag("CAR_TOP");
                    objects[objlength - 2] = JJ;
                    intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
                }
            }
            if (GameObject.FindWithTag("CAR_BOT") == null)
            {
                kk = GameObject.FindWithTag("CAR_BOT_PLACEHOLDER");
                objects[objlength - 1] = kk;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
            else
            {
                if (GameObject.FindWithTag("CAR_BOT") != null)
                {
                    kk = GameObject.FindWithTag("CAR_BOT");
                    objects[objlength - 1] = kk;
                    intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
                }
            }
        }
        else if (Application.loadedLevelName == "OUTSIDE_G&M")
        {
            // SNAIL sits at objlength - 3, PLAYER at - 2 and BICYCLE at - 1; with six entries
            // these are indices 3, 4 and 5. No car copy runs in this scene.
            if (GameObject.FindWithTag("SNAIL") == null)
            {
                kk = GameObject.FindWithTag("SNAIL_PLACEHOLDER");
                objects[objlength - 3] = kk;
                intArray[objlength - 3] = objects[objlength - 3].transform.position.z;
            }
            if (GameObject.FindWithTag("SNAIL") != null)
            {
                kk = GameObject.FindWithTag("SNAIL");
                objects[objlength - 3] = kk;
                intArray[objlength - 3] = objects[objlength - 3].transform.position.z;
            }
            if (GameObject.FindWithTag("PLAYER") == null)
            {
                JJ = GameObject.FindWithTag("PLAYER_PLACEHOLDER");
                objects[objlength - 2] = JJ;
                intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
            }
            if (GameObject.FindWithTag("PLAYER") != null)
            {
                JJ = GameObject.FindWithTag("PLAYER");
                objects[objlength - 2] = JJ;
                intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
            }
            if (GameObject.FindWithTag("BICYCLE") == null)
            {
                LL = GameObject.FindWithTag("BIKE_PLACEHOLDER");
                objects[objlength - 1] = LL;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
            if (GameObject.FindWithTag("BICYCLE") != null)
            {
                LL = GameObject.FindWithTag("BICYCLE");
                objects[objlength - 1] = LL;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }

        }
        else if (Application.loadedLevelName == "SCULPT_ROOM")
        {
            // Only the last entry changes here; with six entries that is index 5.
            if (GameObject.FindWithTag("PLAYER") == null)
            {
                JJ = GameObject.FindWithTag("PLAYER_PLACEHOLDER");
                objects[objlength - 1] = JJ;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
            if (GameObject.FindWithTag("PLAYER") != null)
            {
                JJ = GameObject.FindWithTag("PLAYER");
                objects[objlength - 1] = JJ;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
        }
        else if (Application.loadedLevelName == "MAIN_GALLERY")
        {
            // JANITOR sits at objlength - 1, CART at - 2 and PLAYER at - 3; with eight entries
            // these are indices 7, 6 and 5.
            if (GameObject.FindWithTag("JANITOR") == null)
            {
                JJ = GameObject.FindWithTag("JANITOR_PLACEHOLDER");
                objects[objlength - 1] = JJ;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
            if (GameObject.FindWithTag("JANITOR") != null)
            {
                JJ = GameObject.FindWithTag("JANITOR");
                objects[objlength - 1] = JJ;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
            if (GameObject.FindWithTag("CART") == null)
            {
               kk = GameObject.FindWithTag("CART_PLACEHOLDER");
                objects[objlength - 2] = kk;
                intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
            }
            if (GameObject.FindWithTag("CART") != null)
            {
                kk = GameObject.FindWithTag("CART");
                objects[objlength - 2] = kk;
                intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
            }
            if (GameObject.FindWithTag("PLAYER") == null)
            {
                LL = GameObject.FindWithTag("PLAYER_PLACEHOLDER");
                objects[objlength - 3] = LL;
                intArray[objlength - 3] = objects[objlength - 3].transform.position.z;
            }
            if (GameObject.FindWithTag("PLAYER") != null)
            {
                LL = GameObject.FindWithTag("PLAYER");
                objects[objlength - 3] = LL;
                intArray[objlength - 3] = objects[objlength - 3].transform.position.z;
            }
        }
        else if (Application.loadedLevelName == "OUTSIDE_SHOP")
        {
            // Four slots starting at objlength - 4: PLAYER, BICYCLE, CAR_TOP and CAR_BOT. With
            // eight entries they are indices 4 to 7, and the car copy near the end reads 6 and 7.
            if (GameObject.FindWithTag("PLAYER") == null)
            {
                JJ = GameObject.FindWithTag("PLAYER_PLACEHOLDER");
                objects[objlength - 4] = JJ;
                print("yeah2");
                intArray[objlength - 4] = objects[objlength - 4].transform.position.z;
            }
            else
            {
                if (GameObject.FindWithTag("PLAYER") != null)
                {
                    JJ = GameObject.FindWithTag("PLAYER");
                    objects[objlength - 4] = JJ;
                    intArray[objlength - 4] = objects[objlength - 4].transform.position.z;
                }
            }
            if (GameObject.FindWithTag("BICYCLE") == null)
            {
                kk = GameObject.FindWithTag("BIKE_PLACEHOLDER");
                objects[objlength - 3] = kk;
                intArray[objlength - 3] = objects[objlength - 3].transform.position.z;
            }
            else
            {
                if (GameObject.FindWithTag("BICYCLE") != null)
                {
                    kk = GameObject.FindWithTag("BICYCLE");
                    objects[objlength - 3] = kk;
                    intArray[objlength - 3] = objects[objlength - 3].transform.position.z;
                }
            }
            if (GameObject.FindWithTag("CAR_TOP") == null)
            {
                LL = GameObject.FindWithTag("CAR_TOP_PLACEHOLDER");
                objects[objlength - 2] = LL;
                intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
            }
            else
            {
                if (GameObject.FindWithTag("CAR_TOP") != null)
                {
                    LL = GameObject.FindWithTag("CAR_TOP");
                    objects[objlength - 2] = LL;
                    intArray[objlength - 2] = objects[objlength - 2].transform.position.z;
                }
            }
            if (GameObject.FindWithTag("CAR_BOT") == null)
            {
                MM = GameObject.FindWithTag("CAR_BOT_PLACEHOLDER");
                objects[objlength - 1] = MM;
                intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
            }
            else
            {
                if (GameObject.FindWithTag("CAR_BOT") != null)
                {
                    MM = GameObject.FindWithTag("CAR_BOT");
                    objects[objlength - 1] = MM;
                    intArray[objlength - 1] = objects[objlength - 1].transform.position.z;
                }
            }
        }
        // Each scene block rereads the z of objects[0] onward after the slot choice, adds the
        // matching tweek and writes the result to both arrays. objects must hold at least as many
        // entries as the block indexes (three in HALLWAY, six, seven or eight elsewhere), or the
        // writes go out of range. In a scene with no block, intArraytweeked is not refreshed.
        if (Application.loadedLevelName == "APARTMENT")
        {
            // The tweek is added here, after the slot choice, so an offset belongs to an index and
            // not to whichever object the slot holds this frame.
            intArray[0] = objects[0].transform.position.z + tweek1;
            intArray[1] = objects[1].transform.position.z + tweek2;
            intArray[2] = objects[2].transform.position.z + tweek3;
            intArray[3] = objects[3].transform.position.z + tweek4;
            intArray[4] = objects[4].transform.position.z + tweek5;
            intArray[5] = objects[5].transform.position.z + tweek6;
            // Copied before the sort below, so this array still lists each object's own adjusted
            // depth in object order for the rank lookup.
            intArraytweeked[0] = intArray[0];
            intArraytweeked[1] = intArray[1];
            intArraytweeked[2] = intArray[2];
            intArraytweeked[3] = intArray[3];
            intArraytweeked[4] = intArray[4];
            intArraytweeked[5] = intArray[5];
        }
        else if (Application.loadedLevelName == "HALLWAY")
        {
            // HALLWAY uses the shared layout from the first branch; with three entries, the player
            // is index 1 and the bicycle index 2.
            intArray[0] = objects[0].transform.position.z + tweek1;
            intArray[1] = objects[1].transform.position.z + tweek2;
            intArray[2] = objects[2].transform.position.z + tweek3;
            intArraytweeked[0] = intArray[0];
            intArraytweeked[1] = intArray[1];
            intArraytweeked[2] = intArray[2];
        }
        else if (Application.loadedLevelName == "OUTSIDE_APART")
        {
            // With eight entries, tweek6 to tweek8 offset the PLAYER, BICYCLE and CAR_TOP slots.
            // Index 7 is the slot whose layer the ranking loop copies onto every CAR_TOP object.
            intArray[0] = objects[0].transform.position.z + tweek1;
            intArray[1] = objects[1].transform.position.z + tweek2;
            intArray[2] = objects[2].transform.position.z + tweek3;
            intArray[3] = objects[3].transform.position.z + tweek4;
            intArray[4] = objects[4].transform.position.z + tweek5;
            intArray[5] = objects[5].transform.position.z + tweek6;
            intArray[6] = objects[6].transform.position.z + tweek7;
            intArray[7] = objects[7].transform.position.z + tweek8;
            intArraytweeked[0] = intArray[0];
            intArraytweeked[1] = intArray[1];
            intArraytweeked[2] = intArray[2];
            intArraytweeked[3] = intArray[3];
            intArraytweeked[4] = intArray[4];
            intArraytweeked[5] = intArray[5];
            intArraytweeked[6] = intArray[6];
            intArraytweeked[7] = intArray[7];
        }
        else if (Application.loadedLevelName == "CYCLING_TO_SHOP")
        {
            // With six entries, indices 4 and 5 are CAR_TOP and CAR_BOT, offset by tweek5 and
            // tweek6.
            intArray[0] = objects[0].transform.position.z + tweek1;
            intArray[1] = objects[1].transform.position.z + tweek2;
            intArray[2] = objects[2].transform.position.z + tweek3;
            intArray[3] = objects[3].transform.position.z + tweek4;
            intArray[4] = objects[4].transform.position.z + tweek5;
            intArray[5] = objects[5].transform.position.z + tweek6;
            intArraytweeked[0] = intArray[0];
            intArraytweeked[1] = intArray[1];
            intArraytweeked[2] = intArray[2];
            intArraytweeked[3] = intArray[3];
            intArraytweeked[4] = intArray[4];
            intArraytweeked[5] = intArray[5];
        }
        else if (Application.loadedLevelName == "CYCLING_AFTER_THIEF")
        {
            // This block writes seven entries, so tweek8 plays no part; tweek7 offsets index 6,
            // the CAR_BOT slot.
            intArray[0] = objects[0].transform.position.z + tweek1;
            intArray[1] = objects[1].transform.position.z + tweek2;
            intArray[2] = objects[2].transform.position.z + tweek3;
            intArray[3] = objects[3].transform.position.z + tweek4;
            intArray[4] = objects[4].transform.position.z + tweek5;
            intArray[5] = objects[5].transform.position.z + tweek6;
            intArray[6] = objects[6].transform.position.z + tweek7;
            intArraytweeked[0] = intArray[0];
            intArraytweeked[1] = intArray[1];
            intArraytweeked[2] = intArray[2];
            intArraytweeked[3] = intArray[3];
            intArraytweeked[4] = intArray[4];
            intArraytweeked[5] = intArray[5];
            intArraytweeked[6] = intArray[6];
        }
        else if (Application.loadedLevelName == "SCULPT_ROOM")
        {
            // With six entries, index 5, offset by tweek6, is the PLAYER slot.
            intArray[0] = objects[0].transform.position.z + tweek1;
            intArray[1] = objects[1].transform.position.z + tweek2;
            intArray[2] = objects[2].transform.position.z + tweek3;
            intArray[3] = objects[3].transform.position.z + tweek4;
            intArray[4] = objects[4].transform.position.z + tweek5;
            intArray[5] = objects[5].transform.position.z + tweek6;
            intArraytweeked[0] = intArray[0];
            intArraytweeked[1] = intArray[1];
            intArraytweeked[2] = intArray[2];
            intArraytweeked[3] = intArray[3];
            intArraytweeked[4] = intArray[4];
            intArraytweeked[5] = intArray[5];
        }
        else if (Application.loadedLevelName == "MAIN_GALLERY")
        {
            // With eight entries, tweek6 to tweek8 offset the PLAYER, CART and JANITOR slots.
            intArray[0] = objects[0].transform.position.z + tweek1;
            intArray[1] = objects[1].transform.position.z + tweek2;
            intArray[2] = objects[2].transform.position.z + tweek3;
            intArray[3] = objects[3].transform.position.z + tweek4;
            intArray[4] = objects[4].transform.position.z + tweek5;
            intArray[5] = objects[5].transform.position.z + tweek6;
            intArray[6] = objects[6].transform.position.z + tweek7;
            intArray[7] = objects[7].transform.position.z + tweek8;
            intArraytweeked[0] = intArray[0];
            intArraytweeked[1] = intArray[1];
            intArraytweeked[2] = intArray[2];
            intArraytweeked[3] = intArray[3];
            intArraytweeked[4] = intArray[4];
            intArraytweeked[5] = intArray[5];
            intArraytweeked[6] = intArray[6];
            intArraytweeked[7] = intArray[7];
        }
        else if (Application.loadedLevelName == "OUTSIDE_SHOP")
        {
            // With eight entries, tweek5 to tweek8 offset the PLAYER, BICYCLE, CAR_TOP and CAR_BOT
            // slots.
            intArray[0] = objects[0].transform.position.z + tweek1;
            intArray[1] = objects[1].transform.position.z + tweek2;
            intArray[2] = objects[2].transform.position.z + tweek3;
            intArray[3] = objects[3].transform.position.z + tweek4;
            intArray[4] = objects[4].transform.position.z + tweek5;
            intArray[5] = objects[5].transform.position.z + tweek6;
            intArray[6] = objects[6].transform.position.z + tweek7;
            intArray[7] = objects[7].transform.position.z + tweek8;
            intArraytweeked[0] = intArray[0];
            intArraytweeked[1] = intArray[1];
            intArraytweeked[2] = intArray[2];
            intArraytweeked[3] = intArray[3];
            intArraytweeked[4] = intArray[4];
            intArraytweeked[5] = intArray[5];
            intArraytweeked[6] = intArray[6];
            intArraytweeked[7] = intArray[7];
        }
        else if (Application.loadedLevelName == "OUTSIDE_G&M")
        {
            // With six entries, tweek4 to tweek6 offset the SNAIL, PLAYER and BICYCLE slots.
            intArray[0] = objects[0].transform.position.z + tweek1;
            intArray[1] = objects[1].transform.position.z + tweek2;
            intArray[2] = objects[2].transform.position.z + tweek3;
            intArray[3] = objects[3].transform.position.z + tweek4;
            intArray[4] = objects[4].transform.position.z + tweek5;
            intArray[5] = objects[5].transform.position.z + tweek6;
            intArraytweeked[0] = intArray[0];
            intArraytweeked[1] = intArray[1];
            intArraytweeked[2] = intArray[2];
            intArraytweeked[3] = intArray[3];
            intArraytweeked[4] = intArray[4];
            intArraytweeked[5] = intArray[5];
        }
        // Sorting ascending and then reversing gives largest-first order, so rank 0 is the largest
        // adjusted z. For example, 2.0, 5.0, 3.0 become 5.0, 3.0, 2.0.
        Array.Sort(intArray);
        Array.Reverse(intArray);
        int objectIndex;
        // For each object, scans every rank for a value equal to its own adjusted depth. Exact
        // float equality works here because both arrays hold the same values, copied before the
        // sort.
        for (objectIndex = 0; objectIndex < objects.Length; objectIndex++)
        {
            int rank = 0;
            // There is no break on a match, so tied depths match every equal rank in turn and the
            // last one wins. Two objects both at 4.0, in first and second place, both end on rank
            // 1, layer 15.
            for (; rank < intArray.Length; rank++)
            {
                if (intArraytweeked[objectIndex] == intArray[rank])
                {
                    // From the example above, object 0 at 2.0 matches rank 2 and lands on layer
                    // 16, object 1 at 5.0 on layer 14, and object 2 at 3.0 on layer 15.
                    objects[objectIndex].gameObject.layer = rank + 14;
                    // Runs only on a match and only in OUTSIDE_APART: every CAR_TOP object takes
                    // the current layer of index 7, so all of them share one layer.
                    if (Application.loadedLevelName == "OUTSIDE_APART" && GameObject.FindWithTag("CAR_TOP") != null)
                    {
                        GameObject[] carTops = null;
                        // FindGameObjectsWithTag returns every active CAR_TOP object, not just the
                        // one held in objects, so any extra pieces sharing the tag get the same
                        // layer.
                        carTops = GameObject.FindGameObjectsWithTag("CAR_TOP");
                        int index = 0;
                        var targets = carTops;
                        for (index = 0; index < (targets).Length; index++)
                        {
                            (targets[index]).layer = objects[7].layer;
                        }
                    }
                }
                // This block and the ones after it sit outside the match test, so they run on
                // every inner pass whether or not a depth matched. Each run copies the layer that
                // the source entry holds at that moment.
                if (Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF")
                {
                    if (GameObject.FindWithTag("CAR_TOP") != null)
                    {
                        GameObject[] carTops = null;
                        carTops = GameObject.FindGameObjectsWithTag("CAR_TOP");
                        int index = 0;
                        var     targets = carTops;
                        for (index = 0; index < (targets).Length; index++)
                        {
                            // CYCLING_TO_SHOP reads index 4 and CYCLING_AFTER_THIEF reads index 5;
                            // these are the objlength - 2 CAR_TOP slots when objects has six and
                            // seven entries.
                            if (Application.loadedLevelName == "CYCLING_TO_SHOP")
                            {
                                (targets[index]).layer = objects[4].layer;
                            }
                            if (Application.loadedLevelName == "CYCLING_AFTER_THIEF")
                            {
                                (targets[index]).layer = objects[5].layer;
                            }
                        }
                    }
                }
                if (Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF")
                {
                    if (GameObject.FindWithTag("CAR_BOT") != null)
                    {
                        GameObject[] carBots = null;
                        carBots = GameObject.FindGameObjectsWithTag("CAR_BOT");
                        int index = 0;
                        var     targets = carBots;
                        for (index = 0; index < (targets).Length; index++)
                        {
                            // CAR_BOT objects follow index 5 in CYCLING_TO_SHOP and index 6 in
                            // CYCLING_AFTER_THIEF; these are the objlength - 1 slots for six and
                            // seven entries.
                            if (Application.loadedLevelName == "CYCLING_TO_SHOP")
                            {
                                (targets[index]).layer = objects[5].layer;
                            }
                            if (Application.loadedLevelName == "CYCLING_AFTER_THIEF")
                            {
                                (targets[index]).layer = objects[6].layer;
                            }
                        }
                    }
                }
                // In OUTSIDE_SHOP, CAR_TOP objects follow index 6 and CAR_BOT objects follow index
                // 7; these are the objlength - 2 and objlength - 1 slots when objects has eight
                // entries.
                if (Application.loadedLevelName == "OUTSIDE_SHOP" && GameObject.FindWithTag("CAR_TOP") != null)
                {
                    GameObject[] carTops = null;
                    carTops = GameObject.FindGameObjectsWithTag("CAR_TOP");
                    int index = 0;
                    var     targets = carTops;
                    for (index = 0; (index < (targets).Length); index++)
                    {
                        (targets[index]).layer = objects[6].layer;
                    }
                }
                if (Application.loadedLevelName == "OUTSIDE_SHOP" && GameObject.FindWithTag("CAR_BOT") != null)
                {
                    GameObject[] carBots = null;
                    carBots = GameObject.FindGameObjectsWithTag("CAR_BOT");
                    int index = 0;
                    var     targets = carBots;
                    for (index = 0; (index < (targets).Length); index++)
                    {
                        (targets[index]).layer = objects[7].layer;
                    }
                }
            }
        }
    }
}
