/*
 * Shows a speech bubble that types out one line of dialogue for the trigger volume this script
 * sits on. When the player enters, Update picks the line for the current scene and trigger name,
 * sizes the box from the line, and starts typeText. typeText adds one character to typeSaid every
 * 0.02 s, and OnGUI draws typeSaid beside the speaker's projected screen position. Instances
 * coordinate through static flags here and through static fields of MASTER_CONTROL, CIRCUIT_DOOR,
 * TRIGGER_MANAGER and FMODsound. The once flag keeps a line from restarting every frame, and
 * typeText can rewrite triggerarea to chain to the next line without a new trigger entry.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TEXT_CONTROL : MonoBehaviour{

private string stringToEdit = string.Empty;
public GUIStyle customButton;
/// <summary>
/// Divisors of Screen.width and Screen.height that offset the bubble from the speaker. OnGUI sets
/// them to 30 or 50 and 7, depending on which side of world x = 0 the player stands.
/// </summary>
int x=50;
int y=7;
/// <summary>
/// Bubble width and height in multiples of fontSize. Update recomputes both from the longest line
/// and the line count before each line is typed.
/// </summary>
float xwidth=9;
float yheight=2.5f;

public GameObject target;
public GameObject shopkeeper;
public GameObject janitor_artist;
public GameObject art_security;
public Camera cam;
private Vector3 screenPos;
public string textEnter;
/// <summary>
/// False while a line is being typed or shown, and OnGUI draws only then. Update's reset after the
/// player leaves also waits for this to be true again.
/// </summary>
public bool textfin=true;
public string whatToSay;
string typeSaid;
/// <summary>
/// While true, the next Update with texton set may start typeText. It is cleared once a line
/// starts, so the coroutine is not restarted every frame.
/// </summary>
public bool once=true;
/// <summary>
/// Set by OnTriggerEnter and OnTriggerExit. texton lets Update choose and start a line, and textoff
/// together with textfin lets it reset.
/// </summary>
private bool texton;
private bool textoff;
/// <summary>
/// Copied from this GameObject's name on enter, and it selects the line and speaker. typeText
/// overwrites it to step through the shop and installation conversations.
/// </summary>
public string triggerarea;
/// <summary>
/// Static flags are shared by every instance and keep their values across scene loads.
/// NonSerialized keeps them out of the inspector.
/// </summary>
[System.NonSerialized]
public
static bool oncetext1;
[System.NonSerialized]
public
static bool oncetext2;
[System.NonSerialized]
public
static bool oncecreatetext;
public GameObject payupprefab;
public GameObject goodbyeprefab;
[System.NonSerialized]
public
static bool finishedspeaking;
/// <summary>
/// Set after the price line, so that when the stolen-bike line finishes, typeText destroys the
/// price trigger.
/// </summary>
public bool stolentextonce;
/// <summary>
/// The installation end-of-line actions in typeText run only while this is false; the chain step
/// sets it false again each time.
/// </summary>
public bool installation_once;
/// <summary>
/// Scratch values used by Update to measure whatToSay before sizing the bubble.
/// </summary>
public string[] lines;
public float numoflines;
public float[] sortArray;
/// <summary>
/// Set the first time the player enters MAIN_DOOR_TEXT in the hallway. It changes the fridge and TV
/// lines in the apartment.
/// </summary>
[System.NonSerialized]
public
static bool wasatdoor;
/// <summary>
/// Set after the shop greeting, so Awake removes the greeting trigger on later loads of the shop.
/// </summary>
[System.NonSerialized]
public
static bool saidhello;
/// <summary>
/// Set when the player leaves the goodbye trigger, so the goodbye line is shown only once.
/// </summary>
[System.NonSerialized]
public
static bool goodbyeonce;
public GameObject shopprice;
/// <summary>
/// Set when a jammed-door line is chosen. It switches the gallery, sculpture, hallway and room
/// lines over to the janitor search.
/// </summary>
[System.NonSerialized]
public
static bool checkeddoor;
/// <summary>
/// Bubble backgrounds: OnGUI uses aTexture when testy is true and bTexture when it is false.
/// </summary>
public Texture2D aTexture;
public Texture2D bTexture;
/// <summary>
/// When false, the bubble uses bTexture with black text, and typeText raises the FMODsound talking
/// flag for whos_talking. When true, it uses aTexture and no talking flag is set.
/// </summary>
bool testy=true;
string whos_talking;

/// <summary>
/// Found by tag in the shop. After the price line, typeText removes the CC_script object and
/// enables the FMODmusicBC component on BC_script.
/// </summary>
public GameObject CC_script;
public GameObject BC_script;

/// <summary>
/// Runs before Start. Because saidhello is static, a shop reloaded after the greeting loses its
/// hello trigger here, before any entry can arm it.
/// </summary>
public void Awake() {
if(Application.loadedLevelName == "SHOP"){
	    CC_script = GameObject.FindWithTag("FMOD_COCKY_CHASE");
	    BC_script = GameObject.FindWithTag("FMOD_BIKE_CHASE");
	}
	if(saidhello == true){
	   Destroy(GameObject.FindWithTag("SHOP_HELLO_TEXT"));
	}
}

/// <summary>
/// Finds the speakers by tag and the camera used to project them. Update dereferences these every
/// frame, so the tagged objects must exist in every scene that uses this script.
/// </summary>
public void Start(){
	target = GameObject.FindWithTag("PLAYER");
    shopkeeper = GameObject.FindWithTag("SHOPKEEPER");
    janitor_artist = GameObject.FindWithTag("JANITOR_ARTIST");
    art_security = GameObject.FindWithTag("ART_SECURITY");
	// GRAVEYARD projects through CAM1_BOTTOM; every other scene uses CAM1.
	if(Application.loadedLevelName != "GRAVEYARD"){
	cam = GameObject.Find("CAM1").camera;
	} else if(Application.loadedLevelName == "GRAVEYARD"){
	cam = GameObject.Find("CAM1_BOTTOM").camera;
	}
		once = true;
}

/// <summary>
/// Each frame: first chooses the speaker and projects that speaker's world position for OnGUI.
/// Then, while texton is set, it picks whatToSay, and while once is set it measures the line and
/// starts typeText.
/// </summary>
public void Update() {
    // Outside the three dialogue scenes the bubble always follows the player, and testy keeps its
    // current value.
    if(Application.loadedLevelName != "JANITOR_INSTALLATION" && Application.loadedLevelName != "OUTSIDE_G&M" && Application.loadedLevelName != "SHOP"){
        screenPos = cam.WorldToScreenPoint(target.transform.position);        
	} else if(Application.loadedLevelName == "JANITOR_INSTALLATION"){
	    testy = false;
	    // Janitor lines anchor to the janitor with his talking sound; every other installation
	    // line anchors to the player.
	    if(triggerarea == "INSTALL_JANITOR_TEXT" || triggerarea == "INSTALL_JANITOR2_TEXT" || 			triggerarea == "INSTALL_JANITOR3_TEXT"){
	    whos_talking = "JANITOR";
		    screenPos = cam.WorldToScreenPoint(janitor_artist.transform.position);
	    } else {
	    whos_talking = "PLAYER";	    
		screenPos = cam.WorldToScreenPoint(target.transform.position);			}
	} else if(Application.loadedLevelName == "OUTSIDE_G&M"){
	   // Only the guard's line uses the guard's anchor and the bTexture style; other triggers here
	   // revert to the player with testy true.
	   if(triggerarea == "ART_SECURITY"){     
	   testy = false;
	   whos_talking = "SECURITY";        
	   screenPos = cam.WorldToScreenPoint(art_security.transform.position);                     
	   } else {
	   testy = true;
	   screenPos = cam.WorldToScreenPoint(target.transform.position);   
	   }
	} else if(Application.loadedLevelName == "SHOP"){
	   testy = false;        
	   // The three shopkeeper lines anchor to the shopkeeper; the rest anchor to the player.
	   if(triggerarea == "SHOP_PRICE_TEXT" || triggerarea == "SHOP_BIKE_STOLEN_TEXT" || 	triggerarea == "SHOP_PAY_UP_TEXT"){
	   whos_talking = "SHOPKEEPER";        
	   screenPos = cam.WorldToScreenPoint(shopkeeper.transform.position);   
	   } else {
	   whos_talking = "PLAYER";	   
	   screenPos = cam.WorldToScreenPoint(target.transform.position);   	   
	   }
	   // Once milk is taken and paid, the pay-up trigger is replaced by a goodbye prefab parented
	   // under the TEXT_CONTROL object. Its name becomes its triggerarea on entry, and the static
	   // oncecreatetext stops this from repeating every frame.
	   if(MASTER_CONTROL.gotmilk == true){
	       if(MASTER_CONTROL.paidformilk == true && !oncecreatetext){
	                Destroy(GameObject.FindWithTag("SHOP_PAY_UP_TEXT"));
	               	GameObject clone2 = Instantiate(goodbyeprefab, new Vector3(0, 1, 0), Quaternion.Euler(0, 35, 0)) as GameObject;
	                    clone2.name = "SHOP_GOODBYE_TEXT";
		   	            clone2.transform.parent = GameObject.FindWithTag("TEXT_CONTROL").transform;		   	            
		   	            oncecreatetext = true;
               }
	   }
	}

				
    // Chooses by scene, then by trigger name. A return skips sizing and starting for this frame
    // while leaving once set, so the line can still start if the condition changes. A trigger with
    // no matching case keeps whatever whatToSay already holds.
    if(texton == true){
        if(Application.loadedLevelName == "APARTMENT"){
            if(triggerarea == "TOILET_TEXT"){
                whatToSay = "It's smelly \ngive it a few years. ";
            } else if(triggerarea == "FRIDGE_TEXT"){
                // The fridge line appears only before the hallway door has been visited.
                if(wasatdoor == false){
			        whatToSay = "I'm starving \nI need to go to \nthe shop and get \nmilk for my cornflakes! ";
                } else {return;}
            } else if(triggerarea == "TV_TEXT"){
                // The TV line follows the key hunt. It runs: before the door is visited, after the
                // door but before the breaker locks CIRCUIT_DOOR, while the keys are missing, and
                // once the keys are held. When a combination is also needed it stays silent.
                if(wasatdoor == false){
                whatToSay = "That music in \nthe apartment above \nhas been playing on \na loop for days now. ";
                } else if(wasatdoor == true && CIRCUIT_DOOR.locked == false){
                whatToSay = "If I turn off \nthe neighbour's music \nI can find my keys \nby banging into objects \nand listening for their\nrattle. ";
                } else if(wasatdoor == true && CIRCUIT_DOOR.locked == true && MASTER_CONTROL.got_keys == false){
                whatToSay = "Now I can hear. \nPress spacebar to \nclose eyes, \nthen bang into objects \nand listen out \nfor the keys. ";
                } else if(wasatdoor == true && CIRCUIT_DOOR.locked == true && MASTER_CONTROL.got_keys == true && MASTER_CONTROL.needcombination == false){
                whatToSay = "Got the keys.  \nNow I can go  \nto the shop. ";
                } else if(wasatdoor == true && CIRCUIT_DOOR.locked == true && MASTER_CONTROL.got_keys == true && MASTER_CONTROL.needcombination == true){
                return;
                    }
                }
        } else if(Application.loadedLevelName == "HALLWAY"){
            // The breaker prompt shows only until CIRCUIT_DOOR.locked becomes true.
            if(triggerarea == "BREAKER_TEXT"){
                if(CIRCUIT_DOOR.locked == false){
                whatToSay = "Will I flip 1 or 2? \nPress key 1 or 2 ";
                } else if(CIRCUIT_DOOR.locked == true){
                return;
                }
            } else if(triggerarea == "LETTERS_TEXT"){
                whatToSay = "No employment cheque. \nNo valentine's card. ";
            } else if(triggerarea == "STAIRS_TEXT"){
                whatToSay = "Too weird. I'm not \nsneeking around \nup there. ";
            } else if(triggerarea == "MAIN_DOOR_TEXT"){
                // Once the keys are held, the main door trigger stays silent.
                if(MASTER_CONTROL.got_keys == false){
                whatToSay = "I need to find \nmy keys to \ngo to the shop. ";
                } else if(MASTER_CONTROL.got_keys == true){
                return;
                }
            }
          } else if(Application.loadedLevelName == "OUTSIDE_APART"){
            if(triggerarea == "BIKE_TEXT"){
                // The bike line depends on whether the combination has been acquired.
                if(MASTER_CONTROL.combination_acquired == false){
                whatToSay = "I need a \npower nap to \nremember the \ncombination. ";
                } else if(MASTER_CONTROL.combination_acquired == true){
                whatToSay = "My spanking new bike. \nCan't wait for a test drive. \nPress spacebar to unlock. ";
				}
			} else if(triggerarea == "ROAD_BOT_TEXT"){
			    whatToSay = "I better get \noff the road. ";
			} else if(triggerarea == "ROAD_LEFT_TEXT"){
			    whatToSay = "The shop is \nthe other way. ";
			} else if(triggerarea == "ROAD_RIGHT_TEXT"){
			    whatToSay = "I need my bike \nto get to the shop. ";			    
			}
          } else if(Application.loadedLevelName == "NIGHTMARE_WORLD"){
            if(triggerarea == "FEARS_TEXT"){
                whatToSay = "Great all my \nworst fears contained \nwithin a pixel! ";
            }
        } else if(Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF"){
            if(Application.loadedLevelName == "CYCLING_TO_SHOP"){
            if(triggerarea == "EVIL_THOUGHT_TEXT"){ 
                whatToSay = "Look at his crappy bike. \nI'll show him speed! \n............ Damn! \nThe new gears are stiff! ";
            } else if(triggerarea == "FIRST_GEAR_TEXT"){ 
                whatToSay = "Great that should \nloosen them. ";
            } else if(triggerarea == "SECOND_GEAR_TEXT"){ 
                whatToSay = "He won't know \nwhat hit him. ";
            } else if(triggerarea == "THIRD_GEAR_TEXT"){ 
                whatToSay = "One more gear \nshould do it. ";
            } else if(triggerarea == "FORTH_GEAR_TEXT"){ 
                whos_talking = "PLAYER";testy = false;
                whatToSay = "Eat Dirt! ";
            }
            } else if(Application.loadedLevelName == "CYCLING_AFTER_THIEF"){
            if(triggerarea == "EVIL_THOUGHT_TEXT"){ 
                whatToSay = "There he is. \nI'll catch him! \n............ Damn! \nThe gears are jammed! ";
            } else if(triggerarea == "FIRST_GEAR_TEXT"){ 
                whatToSay = "Great that should \nloosen them. ";
            } else if(triggerarea == "SECOND_GEAR_TEXT"){ 
                whatToSay = "Almost got him! ";
            } else if(triggerarea == "THIRD_GEAR_TEXT"){ 
                whatToSay = "OK! One more gear \nshould do it. ";
            } else if(triggerarea == "FORTH_GEAR_TEXT"){ 
                whatToSay = "Damn it! This bike is too slow! ";
            }
            }
        } else if(Application.loadedLevelName == "SHOP"){
            if(triggerarea == "SHOP_HELLO_TEXT"){
                    whatToSay = "Hi! ";
            } else if(triggerarea == "SHOP_PAY_UP_TEXT"){
	                whatToSay = "You got to pay \nfor that milk! ";
            } else if(triggerarea == "SHOP_PRICE_TEXT"){
		   		    whatToSay = "86 cent please. ";
            } else if(triggerarea == "SHOP_BIKE_STOLEN_TEXT"){
	                whatToSay = "Someone stole your \nbike. Go get it! ";
            } else if(triggerarea == "SHOP_GOODBYE_TEXT"){
                    if(goodbyeonce == false){
	                whatToSay = "Bye! ";
	                } else if(goodbyeonce == true){
	                return;
	                }
	        }
        } else if(Application.loadedLevelName == "OUTSIDE_SHOP"){
            if(triggerarea == "FORGOT_BAG"){
                whatToSay = "Someone forgot \ntheir bag. ";
            }
	    } else if(Application.loadedLevelName == "OUTSIDE_G&M"){
            if(triggerarea == "ALLEY_STEPS"){
                whatToSay = "There's a gang \nup there. Better stay \nhere. ";
            } else if(triggerarea == "ART_SECURITY"){
                // These are four separate ifs, but each pairing of gotticket and onoldbike matches
                // exactly one. For example, no ticket while on the old bike gives the
                // ticket-and-no-bikes line.
                if(MASTER_CONTROL.gotticket == false && MASTER_CONTROL.onoldbike == true){
                whatToSay = "You need a \nticket to enter. \nOh, and no \nbikes allowed. ";
                }if(MASTER_CONTROL.gotticket == false && MASTER_CONTROL.onoldbike == false){
                whatToSay = "You need a \nticket to enter. ";
                } if(MASTER_CONTROL.gotticket == true && MASTER_CONTROL.onoldbike == true){
                whatToSay = "Go ahead. But \nno bikes allowed. ";
                } if(MASTER_CONTROL.gotticket == true && MASTER_CONTROL.onoldbike == false){
                whatToSay = "Go ahead. ";
                }
            } else if(triggerarea == "CEMETRY_GATE"){
                if(MASTER_CONTROL.onoldbike == true){
                whatToSay = "I think I could \nsqueeze through. ";
                }   else if(MASTER_CONTROL.onoldbike == false){
                return;
                }
            } else if(triggerarea == "SNAIL"){
                if(MASTER_CONTROL.snailexists == true){
                whatToSay = "Is this an artwork? \nOr am I losing my mind? ";
                }   else if(MASTER_CONTROL.snailexists == false){
                return;
                }   
            }
        } else if(Application.loadedLevelName == "MAIN_GALLERY"){
            // Nothing is said until the door is jammed. Both jammed cases require textfin, so a
            // new line is not chosen while one is still being typed, and both set the static
            // checkeddoor.
            if(triggerarea == "DOOR_JAM_TEXT"){
                if(MASTER_CONTROL.maindoorjammed == false){
                return;
                } else if(MASTER_CONTROL.maindoorjammed == true && MASTER_CONTROL.janitor_exists == true  && textfin == true){
                // Makes the player's talking sound play; typeText puts testy back to true after
                // DOOR_JAM_TEXT finishes.
                whos_talking = "PLAYER";testy = false;
                whatToSay = "Ah, excuse me \nthe door won't \nopen. ";
                checkeddoor = true;
                } else if(MASTER_CONTROL.maindoorjammed == true && MASTER_CONTROL.janitor_exists == false  && textfin == true){
                whatToSay = "The door is \njammed, I need \nto find that \njanitor. ";
                checkeddoor = true;
                }
            } else if(triggerarea == "POLLOCK_TEXT"){
                if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == false){
                whatToSay = "It's as if the \nentire universe is \njust made up of pixels. ";
                } else if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == true  && textfin == true){
                whatToSay = "No time for art. \nI need to get \nhome before my \nmilk turns sour. ";
                } else if(checkeddoor == true){
                whatToSay = "No time for art. \nI need to find that \njanitor. ";
                }
            } else if(triggerarea == "WARHOL"){
                if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == false){
                whatToSay = "Huh, a virtual \nversion of a \ndigital version of \na print of \na photograph of \nan icon. ";
                } else if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == true && textfin == true){
                whatToSay = "No time for art. \nI need to get \nhome before my \nmilk turns sour. ";
                } else if(checkeddoor == true){
                whatToSay = "No time for art. \nI need to find that \njanitor. ";
                }
          } 
        } else if(Application.loadedLevelName == "SCULPT_ROOM"){
            if(triggerarea == "BED"){
                if(checkeddoor == false  && MASTER_CONTROL.cart_in_hall == false){
                whatToSay = "No more power \nnaps for me. ";
                } else if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == true){
                whatToSay = "No more power naps. \nI need to get \nhome before my \nmilk turns sour. ";
                } else if(checkeddoor == true){
                whatToSay = "Well he's not hiding \nunder the bed. ";
                }
            } else if(triggerarea == "DIAMOND_SKULL"){
                if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == false){
                whatToSay = "I wonder how \nmany art careers \nselling this would \nkickstart. ";
                } else if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == true){
                whatToSay = "No time for art. \nI need to get \nhome before my \nmilk turns sour. ";
                } else if(checkeddoor == true){
                whatToSay = "As shiny as it is \nI should really find \nthe janitor before \nmy milk turns \nsour. ";
                }
            } else if(triggerarea == "THINKER"){
                if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == false){
                whatToSay = "If I stare at \nthese sculptures for \nlong enough I'll \nlook like I'm deep. \nOK I'm bored now. ";
                } else if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == true){
                whatToSay = "No time for art. \nI need to get \nhome before my \nmilk turns sour. ";
                } else if(checkeddoor == true){
                whatToSay = "No sign of \nhim in here. ";
                }
            }
        } else if(Application.loadedLevelName == "GRAVEYARD"){
            if(triggerarea == "GRAVE1"){
            // Reading the grave sets HINT_ARROWS_GRAVE.grave_read even when nothing is said. With
            // only one of gotticket and flowersgrown true, neither branch matches and the previous
            // whatToSay remains.
            HINT_ARROWS_GRAVE.grave_read  = true;
                if(MASTER_CONTROL.gotticket == false && MASTER_CONTROL.flowersgrown == false){
                whatToSay = "Interesting epitaph. \nThrough rain and wind, \nmy heart I will follow. ";
                } else if(MASTER_CONTROL.gotticket == true && MASTER_CONTROL.flowersgrown == true){
                return;
                }
            }
        } else if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC"){
            if(triggerarea == "CLOSE_EYES_HERE"){
                // This hint appears only when the cart is in the hall and the door has been
                // checked.
                if(MASTER_CONTROL.cart_in_hall == false){
                return;
                } else if(MASTER_CONTROL.cart_in_hall == true && checkeddoor == true){
                whatToSay = "Maybe there's more here \nthan meets the eye. ";
                } else if(MASTER_CONTROL.cart_in_hall == true && checkeddoor == false){
                return;
                }
            } else if(triggerarea == "EMPTY_HALLWAY"){
                if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == false){
                whatToSay = "Either this is \na miminal art \nexhibit or this \nhallway is empty. ";
                } else if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == true){
                whatToSay = "I need to get \nhome before my \nmilk turns sour. ";
                } else if(checkeddoor == true){
                whatToSay = "Maybe he \nwent down here. ";
                }
            } else if(triggerarea == "MUST_BE_HERE"){
                if(MASTER_CONTROL.cart_in_hall == false){
                return;
                } else if(MASTER_CONTROL.cart_in_hall == true && checkeddoor == false){
                whatToSay = "I need to get \nhome before my \nmilk turns sour. ";
                } else if(MASTER_CONTROL.cart_in_hall == true && checkeddoor == true){
                whatToSay = "If his cart is here \nhe must be around here \nsomewhere. ";
                }
            }
        } else if(Application.loadedLevelName == "MONA_ROOM"){
            if(triggerarea == "CANNOT_SEE"){
                if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == false){
                whatToSay = "If everyone spread out \nwe might all get to see. ";
                } else if(checkeddoor == false && MASTER_CONTROL.cart_in_hall == true){
                whatToSay = "No time to lineup. \nI need to get \nhome before my \nmilk turns sour. ";
                } else if(checkeddoor == true){
                whatToSay = "No sign of \nthe janitor here. ";
                }
            }
		} else if(Application.loadedLevelName == "JANITOR_INSTALLATION"){
            // Six lines in a fixed order. typeText advances triggerarea from each name to the
            // next, so one trigger entry plays the whole exchange.
            if(triggerarea == "INSTALL_HELLO_TEXT"){
                whatToSay = "Hi, the entrance \nto the museum is \njammed shut. ";
			} else if(triggerarea == "INSTALL_JANITOR_TEXT"){
			    whatToSay = "I've worked here for \nover forty years. \nSeen a lot of art, been learning. \nThis is my most profound artwork! \nOh! And it will get you home too! ";
			} else if(triggerarea == "INSTALL_REACTION_TEXT"){
			    whatToSay = "It won't make milk \nturn sour, will it? ";
			} else if(triggerarea == "INSTALL_JANITOR2_TEXT"){
			    whatToSay = "Nope! I designed it \nto make milk taste \neven better afterward. ";
			} else if(triggerarea == "INSTALL_REACTION2_TEXT"){
			    whatToSay = "Wow! What are \nyou waiting for? \nI'm in! ";
			} else if(triggerarea == "INSTALL_JANITOR3_TEXT"){
			    whatToSay = "Press spacebar \nto be enlightened. ";			    
            }
        } else if(Application.loadedLevelName == "END_CREDITS"){
            if(triggerarea == "PROFOUND"){
                whatToSay = "That was kinda meh, \nbut eating these cornflakes \nwith enhanced milk, \nthat will be profound. ";
            }
        }
            
            // Splits on the newline character and sizes from the longest piece. For "It's smelly
            // \ngive it a few years. " the pieces are 12 and 21 characters long. That gives xwidth
            // = 21/2 + 21/10 = 12.6 and yheight = 2 + 0.5 = 2.5.
            if(once == true){        
      			   lines = whatToSay.Split("\n"[0]);
                   numoflines = lines.Length;
                   sortArray = new float[(int)numoflines];
                   for(int i=0;i<numoflines;i++)
                       sortArray[i]=lines[i].Length;
                   // Sorting ascending and then reversing puts the longest line length at index 0.
                   System.Array.Sort(sortArray);   
                   System.Array.Reverse(sortArray);
             	   xwidth =  sortArray[0]/2 +  sortArray[0]/10;
                   yheight = numoflines + 0.5f;
                   // These guards come after sizing, so the bubble size is updated but typing does
                   // not start. once stays true.
                   if(triggerarea == "BREAKER_TEXT" && MASTER_CONTROL.onbike == true){return;}
                   if(triggerarea == "ROAD_RIGHT_TEXT" && MASTER_CONTROL.onbike == true){return;}
                   if(triggerarea == "SHOP_PAY_UP_TEXT" && MASTER_CONTROL.gotmilk == false){return;}
                   if(triggerarea == "SHOP_PRICE_TEXT" && MASTER_CONTROL.gotmilk == false){return;}
                   // The price line starts only while the Jump axis is nonzero and the milk is
                   // held. The static oncetext2 limits it to one start per session, in place of
                   // clearing once.
                   if(triggerarea == "SHOP_PRICE_TEXT" && MASTER_CONTROL.gotmilk == true && Input.GetAxis("Jump") != 0 && oncetext2 == false){
                   StartCoroutine("typeText");
                   oncetext2 = true;
                   } else if(triggerarea != "SHOP_PRICE_TEXT"){ 
	               StartCoroutine("typeText");
	               once = false;
	               }
         }
    }
    
    // Resets only after the player has left and the line is finished. If the player walks out
    // mid-line, the reset waits until textfin returns to true.
    if(texton == false && textoff == true && textfin == true){

	typeSaid = string.Empty;
	once = true;
	}

}




/// <summary>
/// triggerarea is copied from this object's name whatever collider entered; the PLAYER tag is
/// checked only for arming.
/// </summary>
public void OnTriggerEnter(Collider col){
    triggerarea=transform.name;
    if(Application.loadedLevelName == "HALLWAY"){
        // The first arrival at the main door records wasatdoor for the apartment's lines.
        if(triggerarea == "MAIN_DOOR_TEXT" && wasatdoor == false){
        wasatdoor = true;
        } else if(triggerarea == "BREAKER_TEXT"){
        // Entering the breaker clears finishedspeaking; typeText sets it again when the breaker
        // line ends.
        finishedspeaking = false;
        }
    }
    // In most scenes a PLAYER entry arms the text and reports this trigger to
    // TRIGGER_MANAGER.newtrigger.
    if(Application.loadedLevelName != "OUTSIDE_APART" && Application.loadedLevelName != "SHOP"){
	    if(col.collider.tag == "PLAYER") {
	     TRIGGER_MANAGER.newtrigger = transform.name;
		 texton=true;
		 textoff = false;
	    }
    }else if(Application.loadedLevelName == "OUTSIDE_APART" || Application.loadedLevelName == "SHOP"){
        // BIKE_TEXT and SHOP_BIKE_STOLEN_TEXT are not armed here. The bike is handled below, and
        // the stolen line is reached only through typeText's chain after the price line.
        if(triggerarea != "BIKE_TEXT" && triggerarea != "SHOP_BIKE_STOLEN_TEXT"){
		    if(col.collider.tag == "PLAYER") {
		     TRIGGER_MANAGER.newtrigger = transform.name;
			 texton=true;
			 textoff = false;
		    }
	    }
	}
    if(Application.loadedLevelName == "OUTSIDE_APART"){
	    // Both branches arm the bike line and set needcombination. The one for an acquired
	    // combination also sets oncetext1, so the bike trigger stops arming after that line.
	    if(triggerarea == "BIKE_TEXT" && oncetext1 == false){
          if(col.collider.tag == "PLAYER" && MASTER_CONTROL.combination_acquired == false) {
		     TRIGGER_MANAGER.newtrigger = transform.name;
			 texton=true;
			 textoff = false;
			 MASTER_CONTROL.needcombination = true;
			 oncetext1 = false;
		    } else if(col.collider.tag == "PLAYER" && MASTER_CONTROL.combination_acquired == true) {
		     TRIGGER_MANAGER.newtrigger = transform.name;
			 texton=true;
			 textoff = false;
			 MASTER_CONTROL.needcombination = true;
			 oncetext1 = true;
		    }
        }
	}
}

/// <summary>
/// Only the player's exit counts.
/// </summary>
public void OnTriggerExit(Collider col){
    if(col.collider.tag == "PLAYER"){
    // In most scenes leaving disarms the text and reports TRIGGER_MANAGER.oldtrigger, and Update
    // then resets once the line has finished.
    if(Application.loadedLevelName != "SHOP" && Application.loadedLevelName != "JANITOR_INSTALLATION"){
	triggerarea=transform.name;
	    TRIGGER_MANAGER.oldtrigger = transform.name;
	     texton = false;
		 textoff = true;
    } else if(Application.loadedLevelName == "SHOP" || Application.loadedLevelName == "JANITOR_INSTALLATION"){
        if(triggerarea == "SHOP_GOODBYE_TEXT"){
        goodbyeonce = true;
        }
        if(triggerarea != "SHOP_BIKE_STOLEN_TEXT" && triggerarea != "INSTALL_HELLO_TEXT" && 	triggerarea != "INSTALL_JANITOR_TEXT" && triggerarea != "INSTALL_REACTION_TEXT" && 	triggerarea != "INSTALL_JANITOR2_TEXT" && triggerarea != "INSTALL_REACTION2_TEXT" && 	triggerarea != "INSTALL_JANITOR3_TEXT"){
        triggerarea=transform.name;
	    TRIGGER_MANAGER.oldtrigger = transform.name;
	     texton = false;
		 textoff = true;
        }
    }
    }
}

/// <summary>
/// Coroutine for one line. It raises the speaker's talking flag, runs trigger-specific actions,
/// types the line, pauses to let it be read, then runs end-of-line actions, including chaining to
/// the next line.
/// </summary>
public IEnumerator typeText() {
    // Talking flags are raised only when testy is false, and are cleared after typing, before the
    // reading pause.
    if(testy == false && whos_talking == "PLAYER"){
    FMODsound.player_talking = true;
    } else if(testy == false && whos_talking == "SHOPKEEPER"){
    FMODsound.shopkeeper_talking = true;
    } else if(testy == false && whos_talking == "SECURITY"){
    FMODsound.security_talking = true;
    } else if(testy == false && whos_talking == "JANITOR"){
    FMODsound.janitor_talking = true;
    }
                    // The price line marks the milk as paid, calls framePlay(1, 2) on the player
                    // script, and plays the stranger's bike-steal animation.
                    if(triggerarea == "SHOP_PRICE_TEXT"){
		   		    MASTER_CONTROL.paidformilk = true;
		   		        PLAYER_SCRIPT player = FindObjectOfType(typeof(PLAYER_SCRIPT)) as PLAYER_SCRIPT;
                        player.framePlay(1, 2);
                        GameObject.FindWithTag("STRANGER").animation.Play("STRANGER_BIKE_STEAL");
                    } else if(triggerarea == "EVIL_THOUGHT_TEXT"){
                    // In each cycling scene, the evil-thought line sets that scene's music status
                    // to 1.5 only when the matching killed_once flag is set.
                    if(Application.loadedLevelName == "CYCLING_TO_SHOP" && PLAYER_CYCLE_TO_SHOP.killed_once == true){
                    FMODmusicCC.CC_STATUS = 1.5f;
                	} 
                    if(Application.loadedLevelName == "CYCLING_AFTER_THIEF" && PLAYER_CYCLE_TO_SHOP.killed_once1 == true){
                    FMODmusicBC.BC_STATUS = 1.5f;
                	}
                    }

	// Makes OnGUI start drawing typeSaid as it grows.
	textfin= false;
	// Adds one character per 0.02 s, so "Eat Dirt! " (10 characters) types in 0.2 s.
	for(int i=0;i<whatToSay.Length;i++){
	typeSaid += whatToSay[i];
		yield return new WaitForSeconds(0.02f);
		}
    if(testy == false && whos_talking == "PLAYER"){
    FMODsound.player_talking = false;
    } else if(testy == false && whos_talking == "SHOPKEEPER"){
    FMODsound.shopkeeper_talking = false;
    } else if(testy == false && whos_talking == "SECURITY"){
    FMODsound.security_talking = false;
    } else if(testy == false && whos_talking == "JANITOR"){
    FMODsound.janitor_talking = false;
    }
	// The reading pause is 0.035 s per character, so 0.35 s for "Eat Dirt! ".
	yield return new WaitForSeconds(0.035f * whatToSay.Length);
	
   if(triggerarea == "DOOR_JAM_TEXT"){
	 testy = true;
    }
	// stolentextonce is set only after the price line, so this removes the price trigger once the
	// stolen-bike line has been shown.
	if(triggerarea == "SHOP_BIKE_STOLEN_TEXT" && stolentextonce == true){
	 Destroy(GameObject.FindWithTag("SHOP_PRICE_TEXT"));
	 }
	// The hello line turns off the hello trigger's collider, REACTION2 marks the conversation
	// over, and JANITOR3 destroys the hello trigger.
	if(triggerarea == "INSTALL_HELLO_TEXT" && installation_once == false){
	 GameObject.FindWithTag("INSTALL_HELLO_TEXT").collider.enabled = false;
	} else if(triggerarea == "INSTALL_REACTION2_TEXT" && installation_once == false){
	 MASTER_CONTROL.conversation_over = true;
	} else if(triggerarea == "INSTALL_JANITOR3_TEXT" && installation_once == false){
	 Destroy(GameObject.FindWithTag("INSTALL_HELLO_TEXT"));
	} else if(triggerarea != "SHOP_PRICE_TEXT" && triggerarea != "SHOP_BIKE_STOLEN_TEXT" && 	triggerarea != "INSTALL_HELLO_TEXT" && triggerarea != "INSTALL_JANITOR_TEXT" && 	triggerarea != "INSTALL_REACTION_TEXT" && triggerarea != "INSTALL_JANITOR2_TEXT" && 	triggerarea != "INSTALL_REACTION2_TEXT" && triggerarea != "INSTALL_JANITOR3_TEXT"){
	 textfin = true;
	 }
	if(triggerarea == "BREAKER_TEXT"){
	 finishedspeaking = true;
    }

	// Cycling triggers remove themselves after their line, so each gear thought is shown once.
	if(Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF"){
	 Destroy(gameObject);	
	 }	

    // After the price line: a short wait, then the transaction sound flag. The CC_script object is
    // removed, and the BC component is enabled with status 0.5 and begin_BC set, followed by a 2.5
    // s wait.
    if(triggerarea == "SHOP_PRICE_TEXT" || triggerarea == "SHOP_BIKE_STOLEN_TEXT"){
        if(triggerarea == "SHOP_PRICE_TEXT"){
	        yield return new WaitForSeconds(0.25f);
	        FMODsound.transaction = true;
	         CC_script.SetActive(false);
	         Destroy(CC_script);
	        BC_script.GetComponent<FMODmusicBC>().enabled = true;
	        FMODmusicBC.BC_STATUS = 0.5f;
	        FMODmusicBC.begin_BC = true;
	        yield return new WaitForSeconds(2.5f);
	    }

	    // Clearing the text, rearming once and setting triggerarea to the stolen-bike name makes
	    // the next Update (texton is still set) choose and start that line.
	    typeSaid = string.Empty;
	    once=true;
	    triggerarea = "SHOP_BIKE_STOLEN_TEXT";
        stolentextonce = true;
    }
	// After 0.5 s the text clears and triggerarea moves to the next installation name. JANITOR3
	// has no successor and keeps its name, and Update re-picks the speaker from the new name.
	if(triggerarea == "INSTALL_HELLO_TEXT" || triggerarea == "INSTALL_JANITOR_TEXT" ||  triggerarea == "INSTALL_REACTION_TEXT" || triggerarea == "INSTALL_JANITOR2_TEXT" || 	triggerarea == "INSTALL_REACTION2_TEXT" || triggerarea == "INSTALL_JANITOR3_TEXT"){
        yield return new WaitForSeconds(0.5f);
	    typeSaid = string.Empty;
	    once=true;
	    if(triggerarea == "INSTALL_HELLO_TEXT"){ 
	    triggerarea = "INSTALL_JANITOR_TEXT";
	    } else if(triggerarea == "INSTALL_JANITOR_TEXT"){ 
	    triggerarea = "INSTALL_REACTION_TEXT";
	    } else if(triggerarea == "INSTALL_REACTION_TEXT"){ 
	    triggerarea = "INSTALL_JANITOR2_TEXT";
	    } else if(triggerarea == "INSTALL_JANITOR2_TEXT"){ 
	    triggerarea = "INSTALL_REACTION2_TEXT";
	    } else if(triggerarea == "INSTALL_REACTION2_TEXT"){ 
	    triggerarea = "INSTALL_JANITOR3_TEXT";
	    }
        installation_once = false;
	}

	// After the greeting: spawn the pay-up trigger at a fixed spot under the TEXT_CONTROL object,
	// record saidhello, show the price object, and destroy the hello trigger.
	if(triggerarea == "SHOP_HELLO_TEXT"){
	        if(payupprefab != null){
	                GameObject clone2 = Instantiate(payupprefab, new Vector3(1.5f, 1, 2.25f), Quaternion.identity) as GameObject;
	                    clone2.name = "SHOP_PAY_UP_TEXT";
		   	            clone2.transform.parent = GameObject.FindWithTag("TEXT_CONTROL").transform;
	        }
	        saidhello = true;
	        shopprice.SetActive(true);   
	        Destroy(GameObject.FindWithTag("SHOP_HELLO_TEXT"));
	} 
	if(triggerarea == "FEARS_TEXT"){
	    Destroy(gameObject);
	}
}



/// <summary>
/// Chooses the bubble style from testy on every GUI call, then draws the bubble while a line is
/// active.
/// </summary>
public void OnGUI(){
    
        if(testy){
        customButton.normal.background = aTexture;
        // A fixed text colour is used with aTexture; with bTexture the text is black.
        customButton.normal.textColor = new Color(0.07058824f, 0.3882353f, 0.06666667f,1);
        } else if(testy == false){
        customButton.normal.background = bTexture;        
        customButton.normal.textColor = new Color(0,0,0,1);
        }
        
    if(textfin == false){

    // If the player is left of world x = 0, the bubble goes to the right of the speaker, offset by
    // Screen.width/30. Screen.height minus screenPos.y turns bottom-up screen coordinates into GUI
    // top-down ones, and the Screen.height/7 lifts the bubble.
    if(target.transform.position.x < 0 && triggerarea != "SHOP_PRICE_TEXT" && 	triggerarea != "SHOP_BIKE_STOLEN_TEXT" && triggerarea != "SHOP_PAY_UP_TEXT" && 	triggerarea != "FORTH_GEAR_TEXT" && triggerarea != "INSTALL_HELLO_TEXT" && 	triggerarea != "INSTALL_JANITOR_TEXT" && triggerarea != "INSTALL_REACTION_TEXT" && 	triggerarea != "INSTALL_JANITOR2_TEXT" && triggerarea != "INSTALL_REACTION2_TEXT" && 	triggerarea != "INSTALL_JANITOR3_TEXT"){
	 x=30;
	 y=7;
	// Integer division: at a height of 1080, the content offset is 5 and fontSize is 33, so a 12.6
	// by 2.5 bubble is about 415 by 82 pixels.
	customButton.contentOffset = new Vector2(Screen.height/200, customButton.contentOffset.y);
	customButton.contentOffset = new Vector2(customButton.contentOffset.x, Screen.height/200);
	customButton.fontSize = Screen.height/32;
	// The 200 is the TextArea's maximum length. The shown text always comes from typeSaid.
	stringToEdit = GUI.TextArea(new Rect((screenPos.x) + Screen.width/x, Screen.height - screenPos.y - Screen.height/y, customButton.fontSize*xwidth , customButton.fontSize*yheight), typeSaid, 200, customButton);
    } else if(target.transform.position.x > 0 && triggerarea != "SHOP_PRICE_TEXT" && 	triggerarea != "SHOP_BIKE_STOLEN_TEXT" && triggerarea != "SHOP_PAY_UP_TEXT" && 	triggerarea != "FORTH_GEAR_TEXT" && triggerarea != "INSTALL_HELLO_TEXT" && 	triggerarea != "INSTALL_JANITOR_TEXT" && triggerarea != "INSTALL_REACTION_TEXT" && 	triggerarea != "INSTALL_JANITOR2_TEXT" && triggerarea != "INSTALL_REACTION2_TEXT" && 	triggerarea != "INSTALL_JANITOR3_TEXT"){
	 x=50;
	 y=7;
	customButton.contentOffset = new Vector2(Screen.height/200, customButton.contentOffset.y);
	customButton.contentOffset = new Vector2(customButton.contentOffset.x, Screen.height/200);
	customButton.fontSize = Screen.height/32;
	 stringToEdit = GUI.TextArea(new Rect((screenPos.x) + Screen.width/x - (customButton.fontSize*xwidth + Screen.width/20), Screen.height - screenPos.y - Screen.height/y, customButton.fontSize*xwidth , customButton.fontSize*yheight), typeSaid, 200, customButton);
	} else if(triggerarea == "FORTH_GEAR_TEXT"){
	 x=30;
	 y=7;
	customButton.contentOffset = new Vector2(Screen.height/200, customButton.contentOffset.y);
	customButton.contentOffset = new Vector2(customButton.contentOffset.x, Screen.height/200);
	customButton.fontSize = Screen.height/32;
	 stringToEdit = GUI.TextArea(new Rect((screenPos.x) + Screen.width/x, Screen.height - screenPos.y - Screen.height/y, customButton.fontSize*xwidth , customButton.fontSize*yheight), typeSaid, 200, customButton);
	} else if(target.transform.position.x > 0 && triggerarea == "SHOP_PRICE_TEXT" || 	triggerarea == "SHOP_BIKE_STOLEN_TEXT" || 	triggerarea == "SHOP_PAY_UP_TEXT"|| triggerarea == "INSTALL_HELLO_TEXT" || 	triggerarea == "INSTALL_JANITOR_TEXT" || 	triggerarea == "INSTALL_REACTION_TEXT" || 	triggerarea == "INSTALL_JANITOR2_TEXT" ||  	triggerarea == "INSTALL_REACTION2_TEXT" || triggerarea == "INSTALL_JANITOR3_TEXT"){
	 x=30;
	 y=7;
	customButton.contentOffset = new Vector2(Screen.height/200, customButton.contentOffset.y);
	customButton.contentOffset = new Vector2(customButton.contentOffset.x, Screen.height/200);
	customButton.fontSize = Screen.height/32;
	 stringToEdit = GUI.TextArea(new Rect((screenPos.x) + Screen.width/x, Screen.height - screenPos.y - Screen.height/y, customButton.fontSize*xwidth , customButton.fontSize*yheight), typeSaid, 200, customButton);
	}
	}
	

}

/// <summary>
/// Public hook that hides the bubble and lets Update's exit reset proceed. It does not stop a
/// running typeText.
/// </summary>
public void finishtypeText(){
	textfin=true;
}
}
