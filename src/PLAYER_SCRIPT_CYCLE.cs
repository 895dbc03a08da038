/*
 * Moves the object on its local x/z plane from the Horizontal and Vertical input axes and animates
 * a vertical sprite sheet to match. Update picks one of four directions, moves by speed times
 * frame time, calls framePlay with that direction's row range and records the direction in
 * lastmove. With no input it shows a fixed idle row for the last direction. Update and framePlay
 * share the frame counter, and Sphericize keeps diagonal steps as long as straight ones.
 */
using UnityEngine;

[System.Serializable]

public class PLAYER_SCRIPT_CYCLE : MonoBehaviour
{
    public float speed = 1;
    /// <summary>
    /// Seconds between animation steps, so framePlay advances at most 20 rows per second.
    /// </summary>
    private float framerate = 0.05f;
    private float nextframe;
    /// <summary>
    /// Current sprite-sheet row; both the idle branches in Update and framePlay write it.
    /// </summary>
    private int frame;

    private Vector3 diagonal;
    private Vector3 newdiag;

    /// <summary>
    /// Holds "down", "up", "left" or "right" after a move; any other value makes every idle branch
    /// do nothing.
    /// </summary>
    public string lastmove;

    public virtual void Update()
    {	

            //down
            if (Input.GetAxis("Vertical") < -0.01)//if press up        
            {
                // Axis values within 0.01 of zero count as no input. Negative axis values move the
                // object in the positive local direction: negative vertical gives +z and negative
                // horizontal gives +x.
                if (Input.GetAxis("Horizontal") < -0.01)//if press up right
                {
                    // The raw diagonal has length s times the square root of 2, where s is speed
                    // times frame time. Sphericize rescales it to length s: speed 1 at 0.02 s
                    // gives about (0.0141, 0, 0.0141) instead of (0.02, 0, 0.02).
                    diagonal = new Vector3(speed*Time.deltaTime,0,speed*Time.deltaTime);
                    newdiag = Sphericize(diagonal);
                    transform.Translate(newdiag);
                    // Rows 2 to 5 loop while moving this way; framePlay never draws row 6.
                    framePlay(2,6);
                }
                else if (Input.GetAxis("Horizontal") > 0.01)//if press up left
                {
                    diagonal = new Vector3(-1*speed*Time.deltaTime,0,speed*Time.deltaTime);
                    newdiag = Sphericize(diagonal);
                    transform.Translate(newdiag);
                    framePlay(2,6);
                }else
                {
                    transform.Translate(0,0,speed*Time.deltaTime);//if press up
                    framePlay(2,6);
                }
                
                lastmove = "down";
            }//end 0 if


           //up
            else if (Input.GetAxis("Vertical") > 0.01)//if press down
            {
                if (Input.GetAxis("Horizontal") < -0.01)//if press down right
                {
                    diagonal = new Vector3(speed*Time.deltaTime,0,-1*speed*Time.deltaTime);
                    newdiag = Sphericize(diagonal);
                    transform.Translate(newdiag);
                    framePlay(17,21);
                }
                else if (Input.GetAxis("Horizontal") > 0.01)//if press down left
                {
                    diagonal = new Vector3(-1*speed*Time.deltaTime,0,-1*speed*Time.deltaTime);
                    newdiag = Sphericize(diagonal);
                    transform.Translate(newdiag);
                    framePlay(17,21);
                }else
                {
                    transform.Translate(0,0,-1*speed*Time.deltaTime);//if press down
                    framePlay(17,21);
                }
                
                lastmove = "up";
            }//0 esle if

            //left
            else if (Input.GetAxis("Horizontal") < -0.01)//if press left
            {
                transform.Translate(speed * Time.deltaTime, 0, 0);
                framePlay(12,16);
                lastmove = "left";
            }//end 1 elif

            //right
            else if (Input.GetAxis("Horizontal") > 0.01)//if press right
            {
                transform.Translate(-1 * speed * Time.deltaTime, 0, 0);
                framePlay(7,11);
                lastmove = "right";
            }//end 1 elif

            //idle
            else if (lastmove == "down")
            {
                
                // Each idle row (1, 16, 11, 6) lies just outside its walking range, so the next
                // framePlay call resets frame to that range's first row. Each row is 1/32 of the
                // sheet, so row 1 gives a y offset of 1 - 0.03125 = 0.96875.
                frame = 1;
                GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(0, 1-(0.03125f*frame)));
            }

            else if (lastmove == "up")
            {
                
                frame = 16;
                GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(0, 1-(0.03125f*frame)));
            }
            else if (lastmove == "left")
            {
                
                frame = 11;
                GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(0, 1-(0.03125f*frame)));
            }
            else if (lastmove == "right")
            {
                
                frame = 6;
                GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(0, 1-(0.03125f*frame)));
            }
            //end main else if

    }//end vir void   
    
    /// <summary>
    /// Loops rows bot to top-1, one row per framerate interval. A frame outside the range, as after
    /// idle or a direction change, restarts at bot. With (2,6), rows 2, 3, 4 and 5 are drawn; after
    /// row 5 is drawn frame becomes 6 and is reset to 2 in the same call. Because the row is drawn
    /// before the increment, frame names the next row to show.
    /// </summary>
    public virtual void framePlay( int bot,  int top)
    {
        if ((frame < bot) || (frame > top)) //if frame too low or too high
        {
            frame = bot;
        }

        if (Time.time > nextframe) 
        {
            if (frame < top )
            {
                GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 1-(0.03125f*frame)));
                frame++;          
            }
            if (frame >= top )
                {
                frame = bot;
                }
                nextframe = Time.time + framerate;  
        }//end 1 if

    }//end vid frameplay
    /// <summary>
    /// Returns a vector with v's direction whose length equals v's largest absolute component. A
    /// zero vector normalizes to zero and stays zero.
    /// </summary>
    public virtual Vector3 Sphericize(Vector3 v)
    {
        float ax = Mathf.Abs(v.x);
        float ay = Mathf.Abs(v.y);
        float az = Mathf.Abs(v.z);
        float mag = Mathf.Max(ax, Mathf.Max(ay, az));
        Vector3 dir = v.normalized;
 
        return dir * mag;
    }
}//end class
