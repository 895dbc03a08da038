/*
 * Draws the values in arr1 in random order, one per Update, each time printing a factor mapped
 * from the value. Main fills arr1 with from1 to to1. Each draw removes the chosen entry, and once
 * is turned off when the array is empty.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class SHUFFLE_BAG_CODE : MonoBehaviour
{
    public UnityScript.Lang.Array arr1;

    public int from1;

    public int to1;

    public bool once;

    /// <summary>
    /// The defaults give the range 1 to 5 and let drawing begin.
    /// </summary>
    public SHUFFLE_BAG_CODE()
    {
        this.arr1 = new UnityScript.Lang.Array();
        this.from1 = 1;
        this.to1 = 5;
        this.once = true;
    }

    public virtual void Update()
    {
        if (!this.once)
        {
        }
        else
        {
            MonoBehaviour.print(this.arr1);
            // The generator is reseeded to 1 before every draw, so the chosen index depends only
            // on how many entries remain.
            UnityEngine.Random.seed = 1;
            int generateRandom1 = UnityEngine.Random.Range(0, this.arr1.length);
            float valueAtPos = 0f;
            // Values 1 to 5 map to 0.9 to 1.0 in steps of 0.025; for example, a 3 gives 0.95. Any
            // other value leaves 0.
            if (RuntimeServices.EqualityOperator(this.arr1[generateRandom1], 1))
            {
                valueAtPos = 0.9f;
            }
            if (RuntimeServices.EqualityOperator(this.arr1[generateRandom1], 2))
            {
                valueAtPos = 0.925f;
            }
            if (RuntimeServices.EqualityOperator(this.arr1[generateRandom1], 3))
            {
                valueAtPos = 0.95f;
            }
            if (RuntimeServices.EqualityOperator(this.arr1[generateRandom1], 4))
            {
                valueAtPos = 0.975f;
            }
            if (RuntimeServices.EqualityOperator(this.arr1[generateRandom1], 5))
            {
                valueAtPos = 1;
            }
            MonoBehaviour.print(valueAtPos);
            MonoBehaviour.print("bingo" + this.arr1[generateRandom1]);
            // Removing the drawn entry keeps each value from being picked twice.
            this.arr1.RemoveAt(generateRandom1);
            if (this.arr1.length == 0)
            {
                this.once = false;
            }
        }
    }

    public virtual void Main()
    {
        // The loop is inclusive of both ends, so the defaults push 1, 2, 3, 4 and 5.
        for (int i = this.from1; i <= this.to1; i++)
        {
            this.arr1.Push(i);
        }
    }
}
