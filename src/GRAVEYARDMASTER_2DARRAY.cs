using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a 5x5 ring of grave tiles centred on tilesorigin, in tile units where one x step is 10
/// world units and one y step is 7 on world z. Each clone is named "x:y" so it can be found again
/// by its tile.
/// </summary>
[System.Serializable]
public class GRAVEYARDMASTER_2DARRAY : MonoBehaviour
{
    //put both script & gameobject 'graveyardmaster' on empty scene-gameobject with instanciated prefabs as childs

    [System.NonSerialized]
    public static Vector2 tilesorigin;
    
//I don't want to have to place new graves on the 2da at east & west edges of map so I made one-sided grave prefabs
 
    public GameObject prefabenterance;
    public GameObject prefabrandomedge;
    public GameObject prefabrandom;
    public GameObject prefabmagicgrave;
    /// <summary>
    /// Tile coords of the grid built last time, row by row in the same order as tilesoffests,
    /// compared against the new grid to find survivors.
    /// </summary>
    private Vector2[] oldgrid = new Vector2[] { new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                 new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                 new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                 new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                 new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0) };

    private Vector2[] oldgrid2 = new Vector2[] { new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                 new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                 new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                 new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                 new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0) };

    private Vector2[] origingrid = new Vector2[] { new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                    new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                    new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                    new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                    new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0) };

    /// <summary>
    /// Offsets for 25 tiles, top row first, left to right, so index 12 is the centre (0,0).
    /// </summary>
    private Vector2[] tilesoffests = new Vector2[] { new Vector2(-2, 2), new Vector2(-1, 2), new Vector2(0, 2), new Vector2(1, 2), new Vector2(2, 2), 
                                      new Vector2(-2, 1), new Vector2(-1, 1), new Vector2(0, 1), new Vector2(1, 1), new Vector2(2, 1),
                                      new Vector2(-2, 0), new Vector2(-1, 0), new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 0),
                                      new Vector2(-2, -1), new Vector2(-1, -1), new Vector2(0, -1), new Vector2(1, -1), new Vector2(2, -1),
                                      new Vector2(-2, -2), new Vector2(-1, -2), new Vector2(0, -2), new Vector2(1, -2), new Vector2(2, -2) };

    private Vector2[] combinetiles = new Vector2[] { new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), 
                                      new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                      new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                      new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                                      new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0) };

    /// <summary>
    /// Must match the length of every grid array and of clone; the loops index all of them up to
    /// this count.
    /// </summary>
    private int gridsize = 25;
    private Vector2 previousgridcentre = new Vector2(0, 0);
    /// <summary>
    /// Indexes match no fixed tile; a slot only holds whatever clone was placed into it last.
    /// </summary>
    public GameObject[] clone = new GameObject[25];
    private int cloneindex = 0;
    private int pp = 0;
    private string partA;
    private string partB;
    private GameObject switchprefab;
    private float ypos;
    private int magicgrave = 3;
    [System.NonSerialized]
    public static int randomnumX;
    [System.NonSerialized]
    public static int randomnumY;
    [System.NonSerialized]
    public static float robposX;
    [System.NonSerialized]
    public static float robposZ;

    /// <summary>
    /// Builds the first grid around (0,0), so the centre tile is always the entrance.
    /// </summary>
    void Awake () { //TILE IN CENTRE OF SCENE IS ALWAYS FULL ENTERANCE TILE

        tilesorigin = new Vector2(0, 0); //tilesorigin IS THE CONTROLLING INT ON 2DA TILES - IT IS A STATIC WHICH YOU CAN USE TO DEFINE ORIGIN OF 2DA TILES
        previousgridcentre = tilesorigin; //FIRST GRID INSTANCIATION CENTER OF SCENE

        for (var i = 0; i < gridsize; i++) {  //ORIGIN OF 2DA GRID IS ALWAYS THE CENTER SAME AS 2D_TILES
        origingrid[i] = tilesorigin; 
        }
        
       for (var y = 0; y < gridsize; y++) {  //COMBINES POSITION OF CENTER TILE WITH LOCAL POSITION FROM ARRAY
        combinetiles[y] = origingrid[y] + tilesoffests[y]; 
        }
      
    //FIRST GRID VARIATIONS
 
    //ENTERANCE GRAVE IN GRID (TILE CENTER ONE ONLY TILE WITH 0,0)
    for (var v = 0; v < gridsize; v++) {
       if (combinetiles[v].x == 0 && combinetiles[v].y == 0) {
        // Every even row is raised by 0.25 on y, so rows alternate heights; y%2 gives -0 for even
        // negatives, which still equals 0.
        if (combinetiles[v].y%2 == 0)
        ypos = 0.25f;
        else
        ypos = 0;
        // Position is x*10 and y*7, for example tile (1,-2) lands at (10, 0.25, -14).
        clone[cloneindex] = (GameObject)Instantiate (prefabenterance, new Vector3 (combinetiles[v].x*10, ypos, combinetiles[v].y*7), Quaternion.Euler (0, 180, 0));
        partA = combinetiles[v].x.ToString();
        partB = combinetiles[v].y.ToString();
        clone[cloneindex].name = partA + ":" + partB;  //Can check 2darray-tiles name to check which clone is tied to which 2da tile
        cloneindex++;
        }
        
    //RANDOM EDGE GRAVES
        else if (combinetiles[v].x == 0 && combinetiles[v].y != 0) {
        if (combinetiles[v].y%2 == 0)
        ypos = 0.25f;
        else
        ypos = 0;
        clone[cloneindex] = (GameObject)Instantiate (prefabrandomedge, new Vector3 (combinetiles[v].x*10, ypos, combinetiles[v].y*7), Quaternion.Euler (0, 180, 0));
        partA = combinetiles[v].x.ToString();
        partB = combinetiles[v].y.ToString();
        clone[cloneindex].name = partA + ":" + partB;
        cloneindex++;
        }
        
        // INSTANCIATES RANDOM GRAVES EVERYWHERE ELSE
        else {
        if (combinetiles[v].y%2 == 0)
        ypos = 0.25f;
        else
        ypos = 0;
        clone[cloneindex] = (GameObject)Instantiate (prefabrandom, new Vector3 (combinetiles[v].x*10, ypos, combinetiles[v].y*7), Quaternion.Euler (0, 180, 0));
        partA = combinetiles[v].x.ToString();
        partB = combinetiles[v].y.ToString();
        clone[cloneindex].name = partA + ":" + partB;
        cloneindex++;
        }
    }
    // Resetting cloneindex lets the next full build start filling clone from index 0 again.
    cloneindex = 0;
    for (var k = 0; k < gridsize; k++) {
       oldgrid[k] = combinetiles[k];
    }  
        //RANDOMISED MAGIC GRAVE
    if (!MASTER_CONTROL.birdhasflown) {
    // A fixed seed makes the first magic-grave roll the same every run; it also reseeds Unity's
    // shared Random for all later callers.
    Random.seed = MAGIC_GRAVE_SEED.seedval; //FINALISES MAGICGRAVE TILE POS
        // Range with ints excludes the top bound, so X is 10..12 and Y is -3..-2 or 2..3, never
        // inside rows -1..1.
        randomnumX = Random.Range(10,13);
            int rand = Random.Range(0,2);
                if (rand == 0) 
                randomnumY = Random.Range(-3,-1);
                    else if (rand == 1)
                    randomnumY = Random.Range(2,4);
    CONTROL_RAINGRASS.magicgrave_pos.x = randomnumX*10;
    CONTROL_RAINGRASS.magicgrave_pos.z = randomnumY*7;
    CONTROL_RAINGRASS.magicgrave_pos.y = 1;
    CAMERA_PULL_BACK.magicgrave_pos_cam.x = randomnumX*10;
    CAMERA_PULL_BACK.magicgrave_pos_cam.z = randomnumY*7;
    CAMERA_PULL_BACK.magicgrave_pos_cam.y = 1;
    }
    }


    /// <summary>
    /// Runs only when tilesorigin has moved; tiles still in range are kept and only the ones that
    /// left are destroyed and respawned.
    /// </summary>
    void  LateUpdate () { //IF THE PLAYER WANDERS CENTER OF SCENE FROM LAST INSTANCED GRID CENTER, THE ARRAY IS RESHUFFLED BY 0.25
        
        // This local shadows the static field, so the whole method works on one value read at the
        // start of the frame.
        Vector2 tilesorigin = GRAVEYARDMASTER_2DARRAY.tilesorigin; //ASSIGNS TILE COORDS OF CAMERA/player DIV 10 TO THIS SCRIPT

//GRID HAS MOVED * NEW GRID HAS ARISEN FROM THE DEPTHS * PLEASE REMAIN CALM, NOTHING AT ALL IS WRONG * (small increase in fps?!) 
	  
	if (tilesorigin != previousgridcentre) {
		
	    for (var a = 0; a < gridsize; a++) { //CENTER OF GRID ALWAYS ADDS 0 0 TO VECTORS MAKING 2D GRID SIZE 25
             origingrid[a] = tilesorigin;  
             } 
 
        for (var b = 0; b < gridsize; b++) { 
             combinetiles[b] = origingrid[b] + tilesoffests[b];
             } 

//NOW I CHECK WHICH TILES HAVEN'T CHANGED AND STORE IN NEWARRAY1 (OTHERWISE SURVIVING TILES WILL BE REINSTANCIATED)   

    var combinetiles0 = new List<Vector2>(combinetiles);
    var oldgrid0 = new List<Vector2>(oldgrid);
    var survivetiles = new List<int>();
    var survivetiles0 = new List<int>();

    for (var d = 0; d < gridsize; d++) {
         for (var f = 0; f < gridsize; f++) {
         if (combinetiles[d] == oldgrid[f]) {
             // Matched tiles in both copies are marked with (-99,99), a tile far outside any grid,
             // so the later Remove loops can drop them.
             combinetiles0[d] = new Vector2(-99, 99);
             survivetiles.Add(d);
             oldgrid0[f] = new Vector2(-99, 99);
             survivetiles0.Add(f);
            }
            }
            }  //MOST RESHUFFLING HAPPENS IN MATCH LOOPS - IF (SURVIVORS) CALLS DELETE WITH OLDGRID INT, AND IT INSTANCIATES SURVIVORS FROM R-SIDE OF VECTOR1 TO MATCH DESTROYED clone[index] number
             
            //DELETES OLDGRID SURVIVOR LOCAL POSITION AND MARKS CLONE[LOCAL SURVIVOR] FOR DESTRUCTION
            for (var t = 0; t < survivetiles0.Count; t++) { 
             // Remove drops one marker per call, so this runs once per match to strip them all.
             oldgrid0.Remove(new Vector2(-99, 99));
            }
            
            //CYCLES THROUGH UNSURVIVING NUMBERS IN OLDGRID, ADDS 2DA VECTOR REMAINDER TO PATH REF, MARKS UNSURVIVING FOR DESTRUCTION
            for (var h = 0; h < oldgrid0.Count; h++) { 
            var vectA = oldgrid0[h].x.ToString();
            var vectB = oldgrid0[h].y.ToString();
            var nameref = vectA + ":" + vectB;
            
            for (var g = 0; g < gridsize; g++) {
                // Destroyed slots are refilled with "slotN" placeholders tagged "slot", which the
                // respawn loop looks for by name.
                if (clone[g].name != null) {
                if (clone[g].name == nameref) {
                
                    // Finds by name in the scene, so two objects with the same "x:y" name could
                    // return the wrong one.
                    var oldtile = GameObject.Find(clone[g].name);
                    Destroy(oldtile);
                    clone[g] = new GameObject("slot" + g);
                    clone[g].tag = "slot";
                    } // DESTROYS CLONE[ARRAY INT] CORRESPONDING TO UN-REMAINING NUMBERS IN OLDGRID LIST
                }

                }
            }
            
            // rinky dink using another array because I couldnt get my head around using the R-SIDE OF VEC1, AFTER DELETING OLD INTS
            
            //DELETES GRID W&N TILES MATCHES AND LOCAL POSITIONS
			for (var r0 = 0; r0 < survivetiles.Count; r0++) { 
			// Leaves combinetiles0 holding only the new tile coords that need a grave.
			combinetiles0.Remove(new Vector2(-99, 99));
			}
			
			//CHECKS FOR APPROPRIATE GRAVE TYPE AT SCENE-TILE POSITION, THEN PLACES IT
			for (var r = 0; r < combinetiles0.Count; r++) {
			
			// Each matching slot takes the next new tile; r is advanced inside, so the inner loop
			// consumes several entries per r pass.
			for (var g = 0; g < gridsize; g++) {
			
			if (clone[g].name == "slot" + g) {
					 //CENTER OF GRID :)
			if (combinetiles0[r].x == 0 && combinetiles0[r].y == 0) {
				
			if (combinetiles0[r].y%2 == 0)
				ypos = 0.25f;
			else
				ypos = 0;
		   
			clone[g] = (GameObject)Instantiate (prefabenterance, new Vector3 (combinetiles0[r].x*10, ypos, combinetiles0[r].y*7), Quaternion.Euler (0, 180, 0));
			partA = combinetiles0[r].x.ToString();
		    partB = combinetiles0[r].y.ToString();
		    clone[g].name = partA + ":" + partB;
		    // Advancing r here means the outer loop's r++ skips one more; reaching past Count
		    // throws when a later slot still matches.
		    r++;
		    }
		    //R-EDGE
		        else if (combinetiles0[r].x == 0 && combinetiles0[r].y != 0) {
			
			if (combinetiles0[r].y%2 == 0)
				ypos = 0.25f;
			else
				ypos = 0;
		   
			clone[g] = (GameObject)Instantiate (prefabrandomedge, new Vector3 (combinetiles0[r].x*10, ypos, combinetiles0[r].y*7), Quaternion.Euler (0, 180, 0));
			partA = combinetiles0[r].x.ToString();
		    partB = combinetiles0[r].y.ToString();
		    clone[g].name = partA + ":" + partB;            
		    r++;
			}
			
			//ALL OTHER TILES ARE NORMAL GRAVES
			else {
				if (combinetiles0[r].y%2 == 0)
				ypos = 0.25f;
			else
				ypos = 0;
		   
			// THE SEEDED MAGIC GRAVE TILE TAKES ITS OWN PREFAB
			switchprefab = prefabrandom;
			if (combinetiles0[r].x == randomnumX && combinetiles0[r].y == randomnumY)
				switchprefab = prefabmagicgrave;
			clone[g] = (GameObject)Instantiate (switchprefab, new Vector3 (combinetiles0[r].x*10, ypos, combinetiles0[r].y*7), Quaternion.Euler (0, 180, 0));
			partA = combinetiles0[r].x.ToString();
		    partB = combinetiles0[r].y.ToString();
		    clone[g].name = partA + ":" + partB;            

		    r++;
			}
			}
			}
			}
			
			//I HAVE TO CLEAN UP THOSE 'SLOT' EMPTY GAMEOBJECTS WHICH ARE CHILDS OF THIS SCRIPT-GAMEOBJECT
			GameObject[] goslots = GameObject.FindGameObjectsWithTag("slot");

			// Placeholder slots are destroyed after the spawn pass; any slot left unfilled is
			// gone, while clone still points at it.
			for (var kk = 0; kk < goslots.Length; kk++) {
			Destroy(goslots[kk]);
						}
			
				//DEMARCATES FUTURE GRID 
				previousgridcentre = tilesorigin;

				//REASSIGNS NEWGRID TO OLDGRID TO USE PLAYERPOSITION IN NEXT COMPARISON
				for (var e = 0; e < gridsize; e++) {
	         	// Saves the new grid so the next move compares against it.
	         	oldgrid[e] = combinetiles[e];
	         	} 
	         		//RANDOMISED MAGIC GRAVE
    if (!MASTER_CONTROL.birdhasflown) {
	  		            Random.seed = MAGIC_GRAVE_SEED.seedval; //SAME ROLL AS AWAKE, SO THE ROBIN FINDS THE MAGIC GRAVE
	  		            randomnumX = Random.Range(10,13);
            int rand = Random.Range(0,2);
                if (rand == 0) 
                randomnumY = Random.Range(-3,-1);
                    else if (rand == 1)
                    randomnumY = Random.Range(2,4);
				// robposX and robposZ add 12.5 and 3 to the tile's world position; for X=11, Y=-3
				// they give 122.5 and -18.
				robposX = randomnumX*10+12.5f;
				robposZ = randomnumY*7+3;
		MAGIC_GRAVE_SEED.robmove = true;
		}
		}
    }
}
