/*
 * Moves and animates the player in every scene, and runs the interactions that depend on which
 * scene is loaded. Awake sets the speed from the bike flags and whether the player may move yet,
 * and Start begins the arrival intros. Update runs in three stages. First the current scene's
 * branch runs; it may set a stopplayer flag, introplaying or freeze. Then the player moves from
 * axis input only when none of those blockers is set, and the sprite sheet and collider change to
 * match. Last, the death state is handled and a scene reload starts. Scripted walks go pause, then
 * setup, then lerpy, and on arrival they set freeze, which makes Update start playanifreeze. Much
 * of the state is static and shared with other scripts, both here and on MASTER_CONTROL, FMODsound
 * and the other scene classes.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class PLAYER_SCRIPT : MonoBehaviour
{
	/// <summary>
	/// Only MUSEUM_HALLWAY_ABC uses this transform. Its x position is copied into secretdoor_update
	/// on each frame until the secret door sequence completes.
	/// </summary>
	public Transform secretdoor;
	/// <summary>
	/// lerpy uses this as the x of the walk target. Because it is refreshed on each frame, the
	/// target follows the door if the door moves.
	/// </summary>
	public float secretdoor_update;
	/// <summary>
	/// Seconds between sprite frames in framePlay. A value of 0.1 gives ten frames per second.
	/// </summary>
	float framerate = 0.1f;
	/// <summary>
	/// The Time.time after which framePlay may step again. Every animation shares it, so changing
	/// direction does not restart the timer.
	/// </summary>
	float nextframe = 0.0f;
	/// <summary>
	/// The current sprite-sheet row. framePlay and the idle code turn it into a vertical texture
	/// offset of 1 - frame/64.
	/// </summary>
	int frame = 0;
	Vector3 diagonal;
	Vector3 newdiag;
	/// <summary>
	/// The distance the player is pulled toward the dot on each frame in NIGHTMARE_WORLD.
	/// shrinkresult is the x/z scale applied while the pull runs.
	/// </summary>
	float result;
	float shrinkresult;
	[NonSerialized]
	public static float speed = 1.5f;
	[NonSerialized]
	public static string lastmove;
	/// <summary>
	/// Only PrintFloat sets this. When it holds "RIGHT", the right-move branch keeps running even
	/// while an animation plays on this object.
	/// </summary>
	string anitest;
	string anidirection;
	[NonSerialized]
	public static bool warp = true;
	/// <summary>
	/// A car, the dot or bag_bang sets this. It blocks movement, and the end of Update then starts
	/// the reload sequence.
	/// </summary>
	bool killed = false;
	GameObject angryneigh;
	public BoxCollider box_collider;
	/// <summary>
	/// Update looks this up again on each frame in NIGHTMARE_WORLD. It falls back to the
	/// placeholder object until the real dot exists.
	/// </summary>
	public Transform dotofdeath;
	float dragdistance;
	public GameObject dot_prefab;
	/// <summary>
	/// Latched once the player is within 0.1 of the dot. From then on the player is held on the dot
	/// at zero x/z scale.
	/// </summary>
	bool fixsize = false;
	[NonSerialized]
	public static bool nightmarebegin = false;
	/// <summary>
	/// The Time.time that setup records for the start of a scripted walk. lerpy measures elapsed
	/// time from it.
	/// </summary>
	public float startTime;
	/// <summary>
	/// Each stopplayer flag blocks input movement while its sequence runs: 0 the hallway walk, 1
	/// the bench, 2 the secret door, 3 the installation and 4 the bed.
	/// </summary>
	bool stopplayer0 = false;
	/// <summary>
	/// Set when a scripted walk arrives. While it is true, the HALLWAY, MUSEUM_HALLWAY_ABC and
	/// JANITOR_INSTALLATION branches start playanifreeze on each frame.
	/// </summary>
	bool freeze = false;
	bool ani;
	/// <summary>
	/// Taken from the current position on each pause call just before lerpy runs, so lerpy always
	/// measures from where the player stands now.
	/// </summary>
	Vector3 startPoint;
	/// <summary>
	/// Latch for the hallway circuit actions, so that a held button starts only one sequence. lerpy
	/// clears it when the hallway walk arrives.
	/// </summary>
	bool keydown_once = false;
	public GameObject angry_prefab;
	bool po = true;
	[NonSerialized]
	public static bool pauseonce = false;
	[NonSerialized]
	public static bool sitting = false;
	[NonSerialized]
	public static bool bench_range = false;
	[NonSerialized]
	public static string currentbench;
	[NonSerialized]
	public static bool freezebench = false;
	/// <summary>
	/// keydown_once_bench and the other keydown_once flags stop a held or repeated Jump from
	/// restarting a sequence that is already running.
	/// </summary>
	bool keydown_once_bench = false;
	bool stopplayer1 = false;
	[NonSerialized]
	public static bool inbed  = false;
	[NonSerialized]
	public static bool bed_range  = false;
	bool keydown_once_bed = false;
	bool stopplayer4 = false;
	/// <summary>
	/// Movement is blocked while this is true. Update sets it on each frame that PLAYER_PARENT
	/// plays OUTSIDE_SHOP_INTRO, and the intro coroutines clear it.
	/// </summary>
	public bool introplaying  = false;
	bool stopplayer2 = false;
	bool doorfound_once = false;
	bool stopplayer3 = false;
	/// <summary>
	/// Stops a second Jump from restarting the installation walk. lerpy clears it on arrival.
	/// </summary>
	bool installationstarted_once;
	/// <summary>
	/// The x/z result of the pull as a Vector2. Its y component is written back to the world z.
	/// </summary>
	Vector2 newposition;
	[NonSerialized]
	public static bool baginrange;
	bool keydown_once_bag;
	/// <summary>
	/// Text typers on which the player's death stops the typeText coroutine and calls
	/// finishtypeText, but only when an object with the matching tag exists.
	/// </summary>
	public TEXT_CONTROL fearstarget;
	public TEXT_CONTROL bike_target;
	public TEXT_CONTROL road_bot_target;
	public TEXT_CONTROL road_left_target;
	public TEXT_CONTROL road_right_target;
	public TEXT_CONTROL forgot_bag_target;
	/// <summary>
	/// Lets only the first playanifreeze after the hallway walk start freezey, even though Update
	/// starts playanifreeze on each frame.
	/// </summary>
	bool freezeonce  = false;
	[NonSerialized]
	public static bool gg = false;
	/// <summary>
	/// Limits the hitbycar sound to one per instance of this component, even if the car collisions
	/// repeat.
	/// </summary>
	bool once = false;
	
	/// <summary>
	/// Runs before Start and sets the static speed, bike and nightmare state for the scene being
	/// loaded.
	/// </summary>
	public void Awake ()
	{
		// The collider whose center and size each movement branch reshapes to fit the sprite being
		// shown.
		box_collider =  ( (BoxCollider)(gameObject.GetComponent(typeof(BoxCollider))) );
		// The player walks at 1.5, and rides at 3 when exactly one bike flag is set. If both flags
		// are true, no branch assigns a value and speed keeps its previous static value.
		if ( ( ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
		{
			speed = 1.5f;
		}
		else
		{
			if ( ( ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
			{
				speed = 3;
			}
			else
			{
				if ( ( ( !MASTER_CONTROL.onbike ) && ( MASTER_CONTROL.onoldbike ) ) )
				{
					speed = 3;
				}
			}
		}
		// GRAVEYARD and SHOP force the player off both bikes. This runs after the speed choice
		// above, so speed ends at 1.5 whatever the bike flags were.
		if ( ( Application.loadedLevelName == "GRAVEYARD" ) )
		{
			MASTER_CONTROL.onbike = false;
			MASTER_CONTROL.onoldbike = false;
			speed = 1.5f;
		}
		else
		{
			if ( ( Application.loadedLevelName == "SHOP" ) )
			{
				MASTER_CONTROL.onbike = false;
				MASTER_CONTROL.onoldbike = false;
				speed = 1.5f;
			}
			else
			{
				// In NIGHTMARE_WORLD, movement starts disabled. nightmarebegins turns it on after
				// four seconds and spawns the dot.
				if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
				{
					nightmarebegin = false;
					StartCoroutine(nightmarebegins()) ;
				}
			}
		}
		// In every other scene the player may move at once. bed_range is static, so it is cleared
		// here so that no scene starts in bed range.
		if ( ( Application.loadedLevelName != "NIGHTMARE_WORLD" ) )
		{
			nightmarebegin = true;
			bed_range = false;
		}
	}
	
	/// <summary>
	/// Plays the arrival intro only on the first arrival at each of these two scenes. Each intro
	/// coroutine sets its arrived flag when it ends.
	/// </summary>
	public void Start ()
	{
		if ( ( ( Application.loadedLevelName == "OUTSIDE_SHOP" ) && ( !MASTER_CONTROL.outsideshoparrived ) ) )
		{
			StartCoroutine(shopintroani()) ;
		}
		else
		{
			if ( ( ( Application.loadedLevelName == "OUTSIDE_G&M" ) && ( !MASTER_CONTROL.outsideGMarrived ) ) )
			{
				StartCoroutine(GMintroani()) ;
			}
		}
	}
	
	/// <summary>
	/// The scene-specific branch runs first so that any blocker it sets applies to this frame's
	/// movement. Then comes input movement, then death handling.
	/// </summary>
	public void Update ()
	{
		if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
		{
			if ( ( GameObject.FindWithTag("DOT_OF_DEATH") != null ) )
			{
				dotofdeath = GameObject.FindWithTag("DOT_OF_DEATH").transform;
			}
			else
			{
				// Before nightmarebegins creates DOT_OF_DEATH, this takes the placeholder's
				// transform instead. The placeholder object must exist in the scene for the lookup
				// to succeed.
				if ( ( GameObject.FindWithTag("DOT_OF_DEATH") == null ) )
				{
					dotofdeath = GameObject.FindWithTag("DOT_OF_DEATH_PLACEHOLDER").transform;
				}
			}
			if ( ( ( nightmarebegin ) && ( warp ) ) )
			{
				// The distance on the x/z plane only, so height does not count.
				dragdistance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(dotofdeath.transform.position.x, dotofdeath.transform.position.z));
				if ( ( !killed ) )
				{
					// The pull is strongest at the dot and fades to nothing at 4 or more units
					// away. For example, at 2 units InverseLerp gives 0.5 and the pull is 0.0125
					// per frame. Once killed, the maximum rises to 0.1.
					result = Mathf.Lerp(0.025f, 0, Mathf.InverseLerp(0, 4, dragdistance));
				}
				else
				{
					if ( ( killed ) )
					{
						result = Mathf.Lerp(0.1f, 0, Mathf.InverseLerp(0, 4, dragdistance));
					}
				}
				// The x/z scale is 0.1 at 0.5 units or farther and falls linearly inside that
				// radius. For example, at 0.25 units it is 0.05.
				shrinkresult = Mathf.Lerp(0, 0.1f, Mathf.InverseLerp(0, 0.5f, dragdistance));
				// MoveTowards does not step past the dot, so the player cannot overshoot it.
				newposition = Vector2.MoveTowards(new Vector2(transform.position.x, transform.position.z), new Vector2(dotofdeath.transform.position.x, dotofdeath.transform.position.z), result);
				transform.position = new Vector3(newposition.x, transform.position.y, transform.position.z);
				transform.position = new Vector3(transform.position.x, transform.position.y, newposition.y);
				// There are three stages. Farther than 0.1 away, the player shrinks with the
				// distance. Inside 0.1, the player snaps onto the dot and fixsize latches. After
				// that, the player stays on the dot with zero x/z scale.
				if ( ( ( dragdistance >= 0.1f ) && ( !fixsize ) ) )
				{
					transform.localScale = new Vector3(shrinkresult, transform.localScale.y, transform.localScale.z);
					transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, shrinkresult);
				}
				else
				{
					if ( ( ( dragdistance < 0.1f ) && ( !fixsize ) ) )
					{
						transform.position = new Vector3(dotofdeath.transform.position.x, transform.position.y, transform.position.z);
						transform.position = new Vector3(transform.position.x, transform.position.y, dotofdeath.transform.position.z);
						transform.localScale = new Vector3(shrinkresult, transform.localScale.y, transform.localScale.z);
						transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, shrinkresult);
						fixsize = true;
					}
					else
					{
						if ( ( fixsize ) )
						{
							// Footsteps are silenced, and the player is pinned to the dot on each
							// frame, so any movement input is undone.
							FMODsound.walking = false;
							transform.position = new Vector3(dotofdeath.transform.position.x, transform.position.y, transform.position.z);
							transform.position = new Vector3(transform.position.x, transform.position.y, dotofdeath.transform.position.z);
							transform.localScale = new Vector3(0, transform.localScale.y, transform.localScale.z);
							transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 0);
						}
					}
				}
			}
		}
		else
		{
			if ( ( Application.loadedLevelName == "MAIN_GALLERY" ) )
			{
				// Sitting needs a fresh Jump, one of the five named benches and bench range, and
				// no bench sequence already running. stopplayer1 then blocks movement until
				// playanifreezebench clears it.
				if ( ( ( Input.GetButtonDown("Jump") ) && ( currentbench == "BENCH_DOWN_PICASSO" || currentbench == "BENCH_DOWN_STARRY" || currentbench == "BENCH_LEFT_POLLOCK" || currentbench == "BENCH_UP_DALI" || currentbench == "BENCH_UP_WARHOL" ) && ( ( bench_range ) && ( !keydown_once_bench ) ) ))
				{
					FMODsound.jump_on_bench = true;
					FMODsound.walking = false;
					keydown_once_bench = true;
					sitting = true;
					stopplayer1 = true;
					StartCoroutine(playanifreezebench()) ;
				}
			}
			else
			{
				// The bed works only while a combination is needed and not yet acquired.
				// playanifreezebed then loads NIGHTMARE_WORLD, so stopplayer4 is not cleared in
				// this scene.
				if ( ( ( Application.loadedLevelName == "APARTMENT" ) && ( MASTER_CONTROL.needcombination ) && ( !MASTER_CONTROL.combination_acquired ) ) )
				{
					if ( ( ( Input.GetButtonDown("Jump") ) && ( ( bed_range ) && ( !keydown_once_bed ) ) ))
					{
						FMODsound.jump_on_bench = true;
						FMODsound.walking = false;
						pauseonce = false;
						keydown_once_bed = true;
						inbed = true;
						StartCoroutine(playanifreezebed()) ;
						stopplayer4 = true;
					}
				}
				else
				{
					if ( ( Application.loadedLevelName == "OUTSIDE_SHOP" ) )
					{
						// While the parent carries the player through the intro animation,
						// footsteps stop and input is blocked. The sprite cycles frames 23 to 26,
						// the same frames used when riding right.
						if ( ( GameObject.FindWithTag("PLAYER_PARENT").animation.IsPlaying("OUTSIDE_SHOP_INTRO") ) )
						{
							FMODsound.walking = false;
							introplaying = true;
							framePlay(23, 27);
						}
						// Works only on foot. BAG_BANG.bang is raised at once, and bag_bang marks
						// the player killed 0.2 seconds later.
						if ( ( ( ( !MASTER_CONTROL.onbike ) && ( Input.GetButtonDown("Jump") ) && ( baginrange ) ) && ( !keydown_once_bag ) ))
						{
							keydown_once_bag = true;
							BAG_BANG.bang = true;
							StartCoroutine(bag_bang()) ;
						}
					}
					else
					{
						if ( ( Application.loadedLevelName == "SHOP" ) )
						{
							// buyingmilk follows whether the stranger's bike-steal animation is
							// playing. Movement is blocked for as long as it plays.
							if ( ( GameObject.FindWithTag("STRANGER").animation.IsPlaying("STRANGER_BIKE_STEAL") ) )
							{
								FMODsound.walking = false;
								MASTER_CONTROL.buyingmilk = true;
							}
							else
							{
								if ( ( !GameObject.FindWithTag("STRANGER").animation.IsPlaying("STRANGER_BIKE_STEAL") ) )
								{
									MASTER_CONTROL.buyingmilk = false;
								}
							}
							// object.Equals compares milkinrange, boxed, with boxed true. The
							// pickup happens only when they compare equal. gotmilk stops a second
							// pickup.
							if ( ( ( ( Input.GetButtonDown("Jump") ) && ( object.Equals(MILK_SCRIPT.milkinrange, true) ) && ( !MASTER_CONTROL.gotmilk ) ) ))
							{
								FMODsound.collected_pitch = 0.1f;
								FMODsound.number_collected = true;
								UnityEngine.Object.Destroy(GameObject.FindWithTag("MILK"));
								MASTER_CONTROL.gotmilk = true;
							}
						}
						else
						{
							if ( ( Application.loadedLevelName == "GRAVEYARD" ) )
							{
								// gotticket stops the ticket being collected twice. BeginGA raises
								// the graveyard music flag two seconds later.
								if ( ( ( Input.GetButtonDown("Jump") ) && ( TICKET_SCRIPT.ticketinrange ) && ( !MASTER_CONTROL.gotticket ) ) )
								{
									UnityEngine.Object.Destroy(GameObject.FindWithTag("TICKET"));
									FMODsound.collected_pitch = 0.1f;
									FMODsound.number_collected = true;
									StartCoroutine(BeginGA()) ;
									MASTER_CONTROL.gotticket = true;
								}
							}
							else
							{
								if ( ( Application.loadedLevelName == "OUTSIDE_G&M" ) )
								{
									if ( ( GameObject.FindWithTag("PLAYER_PARENT").animation.IsPlaying("OUTSIDE_SHOP_INTRO") ) )
									{
										FMODsound.walking = false;
										introplaying = true;
										// Frames 46 to 49, the same frames used when riding the
										// old bike to the right.
										framePlay(46, 50);
									}
								}
								else
								{
									if ( ( Application.loadedLevelName == "HALLWAY" ) )
									{
										// Fire2 is tested first, so it wins when both buttons are
										// held. Techno_Off sets keydown_once before its first
										// yield, and StartCoroutine runs it that far at once, so
										// later frames fail the latch.
										if ( ( ( !CIRCUIT_DOOR.locked ) && ( Input.GetAxis("Fire2") != 0 ) && ( CIRCUIT_DOOR.circuitopen ) && ( !MASTER_CONTROL.onbike ) && ( !keydown_once ) ) )
										{
											StartCoroutine(Techno_Off()) ;
										}
										else
										{
											// The neighbour sequence starts only when no
											// ANGRY_NEIGHBOUR object exists. stopplayer0 then
											// makes pause run on each frame until lerpy arrives.
											if ( ( ( !CIRCUIT_DOOR.locked ) && ( Input.GetAxis("Fire1") != 0 ) && ( CIRCUIT_DOOR.circuitopen ) && ( !MASTER_CONTROL.onbike ) && ( !keydown_once ) && ( GameObject.FindWithTag("ANGRY_NEIGHBOUR") == null ) ) )
											{
												FMODsound.walking = false;
												FMODsound.circuit_switch = true;
												pauseonce = false;
												FMODsound_football.footballoff = true;
												keydown_once = true;
												stopplayer0 = true;
												StartCoroutine(neighbourani()) ;
											}
										}
										if ( ( ( stopplayer0 ) && ( !MASTER_CONTROL.onbike ) ) )
										{
											pause();
										}
										if ( ( ( freeze ) && ( !MASTER_CONTROL.onbike ) ) )
										{
											StartCoroutine(playanifreeze()) ;
										}
									}
									else
									{
										if ( ( ( Application.loadedLevelName == "MUSEUM_HALLWAY_ABC" ) && ( !MASTER_CONTROL.secretdoorcomplete ) ) )
										{
											// The door's x is sampled on each frame, so lerpy's
											// target follows the door while the player walks to
											// it.
											secretdoor_update = secretdoor.transform.position.x;
											// Finding the door with eyes open starts a scripted
											// walk to it once. doorfound_once stays true
											// afterward, so the walk cannot start again.
											if ( ( ( MASTER_CONTROL.secretdoorfound ) && ( !doorfound_once ) && ( !MASTER_CONTROL.eyesclosed ) ) )
											{
												FMODsound.walking = false;
												pauseonce = false;
												doorfound_once = true;
												stopplayer2 = true;
											}
											if ( ( stopplayer2 ) )
											{
												pause();
											}
											if ( ( freeze ) )
											{
												StartCoroutine(playanifreeze()) ;
											}
										}
										else
										{
											if ( ( Application.loadedLevelName == "JANITOR_INSTALLATION" ) )
											{
												// Jump starts the walk to the centre only after the
												// conversation has ended, and only once at a time.
												if ( ( ( Input.GetButtonDown("Jump") ) && ( MASTER_CONTROL.conversation_over ) && ( !installationstarted_once ) ) )
												{
													FMODsound.walking = false;
													pauseonce = false;
													installationstarted_once = true;
													stopplayer3 = true;
												}
												if ( ( stopplayer3 ) )
												{
													pause();
												}
												if ( ( freeze ) )
												{
													StartCoroutine(playanifreeze()) ;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Movement needs all of these: nightmarebegin, alive, no stopplayer flag, the neighbour
		// not punching, no intro, no milk scene and no installation running.
		if ( ( nightmarebegin ) && ( !killed ) && ( !stopplayer0 ) && ( !stopplayer1 ) && ( !stopplayer2 ) && ( !stopplayer3 ) && ( !stopplayer4 ) && ( ANGRY_NEIGHBOUR.anidirection != "PUNCH" ) && ( !introplaying ) && ( !MASTER_CONTROL.buyingmilk ) && ( !INSTALLATION_MASTER.startinstallation ) )
		{
			if ( ( MASTER_CONTROL.onbike ) )
			{
				// The bike's position is saved on each riding frame, so other code can place the
				// bike where the player left it.
				MASTER_CONTROL.bikepos = transform.position;
			}
			// A negative vertical axis counts as "down", and the player moves along local +z.
			// Movement from input waits while any animation plays on this object.
			if ( ( ( ( Input.GetAxis("Vertical") < -0.01f ) ) && ( !animation.isPlaying ) ))
			{
				if ( ( ( Input.GetAxis("Horizontal") < -0.01f ) ) )
				{
					// For example, at speed 1.5 and a deltaTime of 0.02, (0.03, 0, 0.03) becomes
					// (0.0212, 0, 0.0212) after Sphericize, so diagonal speed matches straight
					// speed.
					diagonal = new Vector3(speed * Time.deltaTime, 0, speed * Time.deltaTime);
					newdiag = Sphericize(diagonal);
					transform.Translate(newdiag);
					// On foot, the collider, the footstep and cycling sound flags and frames 1 to
					// 4 are set. NIGHTMARE_WORLD uses a taller collider centred behind the player.
					if ( ( ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
					{
						if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
						{
							box_collider.center = new Vector3(0, 0, -0.88f);
							box_collider.size = new Vector3(5.32f, 0.5f, 7.5f);
						}
						else
						{
							box_collider.center = new Vector3(0, 0, 2.2f);
							box_collider.size = new Vector3(5.32f, 0.5f, 1.75f);
						}
						FMODsound.walking = true;
						FMODsound.cycling_off = true;
						FMODsound.oldbike_cycling_off = true;
						framePlay(1, 5);
					}
					else
					{
						if ( ( ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
						{
							box_collider.center = new Vector3(0, 0, 2.5f);
							box_collider.size = new Vector3(4, 0.5f, 4.35f);
							FMODsound.walking = false;
							FMODsound.cycling_on = true;
							FMODsound.oldbike_cycling_off = true;
							framePlay(18, 22);
						}
						else
						{
							// The bikes use a collider of 4 by 4.35 for vertical movement. If both
							// bike flags are true, none of the three branches runs, and only the
							// translation happens.
							if ( ( ( MASTER_CONTROL.onoldbike ) && ( !MASTER_CONTROL.onbike ) ) )
							{
								box_collider.center = new Vector3(0, 0, 2.5f);
								box_collider.size = new Vector3(4, 0.5f, 4.35f);
								FMODsound.walking = false;
								FMODsound.cycling_off = true;
								FMODsound.oldbike_cycling_on = true;
								framePlay(41, 45);
							}
						}
					}
				}
				else
				{
					if ( ( ( Input.GetAxis("Horizontal") > 0.01f ) ) )
					{
						diagonal = new Vector3(-1 * speed * Time.deltaTime, 0, speed * Time.deltaTime);
						newdiag = Sphericize(diagonal);
						transform.Translate(newdiag);
						if ( ( ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
						{
							if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
							{
								box_collider.center = new Vector3(0, 0, -0.88f);
								box_collider.size = new Vector3(5.32f, 0.5f, 7.5f);
							}
							else
							{
								box_collider.center = new Vector3(0, 0, 2.2f);
								box_collider.size = new Vector3(5.32f, 0.5f, 1.75f);
							}
							FMODsound.walking = true;
							FMODsound.cycling_off = true;
							FMODsound.oldbike_cycling_off = true;
							framePlay(1, 5);
						}
						else
						{
							if ( ( ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
							{
								box_collider.center = new Vector3(0, 0, 2.5f);
								box_collider.size = new Vector3(4, 0.5f, 4.35f);
								FMODsound.walking = false;
								FMODsound.cycling_on = true;
								FMODsound.oldbike_cycling_off = true;
								framePlay(18, 22);
							}
							else
							{
								if ( ( ( MASTER_CONTROL.onoldbike ) && ( !MASTER_CONTROL.onbike ) ) )
								{
									box_collider.center = new Vector3(0, 0, 2.5f);
									box_collider.size = new Vector3(4, 0.5f, 4.35f);
									FMODsound.walking = false;
									FMODsound.cycling_off = true;
									FMODsound.oldbike_cycling_on = true;
									framePlay(41, 45);
								}
							}
						}
					}
					else
					{
						// A plain down move uses the same sprite frames as the down diagonals.
						transform.Translate(0, 0, speed * Time.deltaTime);
						if ( ( ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
						{
							if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
							{
								box_collider.center = new Vector3(0, 0, -0.88f);
								box_collider.size = new Vector3(5.32f, 0.5f, 7.5f);
							}
							else
							{
								box_collider.center = new Vector3(0, 0, 2.2f);
								box_collider.size = new Vector3(5.32f, 0.5f, 1.75f);
							}
							FMODsound.walking = true;
							FMODsound.cycling_off = true;
							FMODsound.oldbike_cycling_off = true;
							framePlay(1, 5);
						}
						else
						{
							if ( ( ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
							{
								box_collider.center = new Vector3(0, 0, 2.5f);
								box_collider.size = new Vector3(4, 0.5f, 4.35f);
								FMODsound.walking = false;
								FMODsound.cycling_on = true;
								FMODsound.oldbike_cycling_off = true;
								framePlay(18, 22);
							}
							else
							{
								if ( ( ( MASTER_CONTROL.onoldbike ) && ( !MASTER_CONTROL.onbike ) ) )
								{
									box_collider.center = new Vector3(0, 0, 2.5f);
									box_collider.size = new Vector3(4, 0.5f, 4.35f);
									FMODsound.walking = false;
									FMODsound.cycling_off = true;
									FMODsound.oldbike_cycling_on = true;
									framePlay(41, 45);
								}
							}
						}
					}
				}
				// Set after any down move, straight or diagonal, so the idle code later shows the
				// down standing frame.
				lastmove = "down";
			}
			else
			{
				if ( ( ( Input.GetAxis("Vertical") > 0.01f ) && ( !animation.isPlaying ) ))
				{
					if ( ( ( Input.GetAxis("Horizontal") < -0.01f ) ) )
					{
						// Up diagonals mirror the down ones with negated z. They use frames 13 to
						// 16 on foot, 33 to 36 on the bike and 56 to 59 on the old bike.
						diagonal = new Vector3(speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
						newdiag = Sphericize(diagonal);
						transform.Translate(newdiag);
						if ( ( ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
						{
							if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
							{
								box_collider.center = new Vector3(0, 0, -0.88f);
								box_collider.size = new Vector3(5.32f, 0.5f, 7.5f);
							}
							else
							{
								box_collider.center = new Vector3(0, 0, 2.2f);
								box_collider.size = new Vector3(5.32f, 0.5f, 1.75f);
							}
							FMODsound.walking = true;
							FMODsound.cycling_off = true;
							FMODsound.oldbike_cycling_off = true;
							framePlay(13, 17);
						}
						else
						{
							if ( ( ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
							{
								box_collider.center = new Vector3(0, 0, 2.5f);
								box_collider.size = new Vector3(4, 0.5f, 4.35f);
								FMODsound.walking = false;
								FMODsound.cycling_on = true;
								FMODsound.oldbike_cycling_off = true;
								framePlay(33, 37);
							}
							else
							{
								if ( ( ( MASTER_CONTROL.onoldbike ) && ( !MASTER_CONTROL.onbike ) ) )
								{
									box_collider.center = new Vector3(0, 0, 2.5f);
									box_collider.size = new Vector3(4, 0.5f, 4.35f);
									FMODsound.walking = false;
									FMODsound.cycling_off = true;
									FMODsound.oldbike_cycling_on = true;
									framePlay(56, 60);
								}
							}
						}
					}
					else
					{
						if ( ( ( Input.GetAxis("Horizontal") > 0.01f ) ) )
						{
							diagonal = new Vector3(-1 * speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
							newdiag = Sphericize(diagonal);
							transform.Translate(newdiag);
							if ( ( ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
							{
								if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
								{
									box_collider.center = new Vector3(0, 0, -0.88f);
									box_collider.size = new Vector3(5.32f, 0.5f, 7.5f);
								}
								else
								{
									box_collider.center = new Vector3(0, 0, 2.2f);
									box_collider.size = new Vector3(5.32f, 0.5f, 1.75f);
								}
								FMODsound.walking = true;
								FMODsound.cycling_off = true;
								FMODsound.oldbike_cycling_off = true;
								framePlay(13, 17);
							}
							else
							{
								if ( ( ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
								{
									box_collider.center = new Vector3(0, 0, 2.5f);
									box_collider.size = new Vector3(4, 0.5f, 4.35f);
									FMODsound.walking = false;
									FMODsound.cycling_on = true;
									FMODsound.oldbike_cycling_off = true;
									framePlay(33, 37);
								}
								else
								{
									if ( ( ( MASTER_CONTROL.onoldbike ) && ( !MASTER_CONTROL.onbike ) ) )
									{
										box_collider.center = new Vector3(0, 0, 2.5f);
										box_collider.size = new Vector3(4, 0.5f, 4.35f);
										FMODsound.walking = false;
										FMODsound.cycling_off = true;
										FMODsound.oldbike_cycling_on = true;
										framePlay(56, 60);
									}
								}
							}
						}
						else
						{
							transform.Translate(0, 0, -1 * speed * Time.deltaTime);
							if ( ( ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
							{
								if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
								{
									box_collider.center = new Vector3(0, 0, -0.88f);
									box_collider.size = new Vector3(5.32f, 0.5f, 7.5f);
								}
								else
								{
									box_collider.center = new Vector3(0, 0, 2.2f);
									box_collider.size = new Vector3(5.32f, 0.5f, 1.75f);
								}
								FMODsound.walking = true;
								FMODsound.cycling_off = true;
								FMODsound.oldbike_cycling_off = true;
								framePlay(13, 17);
							}
							else
							{
								if ( ( ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
								{
									box_collider.center = new Vector3(0, 0, 2.5f);
									box_collider.size = new Vector3(4, 0.5f, 4.35f);
									FMODsound.walking = false;
									FMODsound.cycling_on = true;
									FMODsound.oldbike_cycling_off = true;
									framePlay(33, 37);
								}
								else
								{
									if ( ( ( MASTER_CONTROL.onoldbike ) && ( !MASTER_CONTROL.onbike ) ) )
									{
										box_collider.center = new Vector3(0, 0, 2.5f);
										box_collider.size = new Vector3(4, 0.5f, 4.35f);
										FMODsound.walking = false;
										FMODsound.cycling_off = true;
										FMODsound.oldbike_cycling_on = true;
										framePlay(56, 60);
									}
								}
							}
						}
					}
					// Any up move, including the diagonals, leaves the player facing up.
					lastmove = "up";
				}
				else
				{
					// Left is tested only when there is no vertical input, so a diagonal never
					// reaches here. On a bike the collider becomes wide and shallow, at 7.33 by
					// 2.1, offset to x -0.3.
					if ( ( ( Input.GetAxis("Horizontal") < -0.01f ) && ( !animation.isPlaying ) ))
					{
						transform.Translate(speed * Time.deltaTime, 0, 0);
						if ( ( ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
						{
							if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
							{
								box_collider.center = new Vector3(0.25f, 0, -0.88f);
								box_collider.size = new Vector3(4.9f, 0.5f, 7.5f);
							}
							else
							{
								box_collider.center = new Vector3(0, 0, 2.2f);
								box_collider.size = new Vector3(5.32f, 0.5f, 1.75f);
							}
							FMODsound.walking = true;
							FMODsound.cycling_off = true;
							FMODsound.oldbike_cycling_off = true;
							framePlay(9, 13);
						}
						else
						{
							if ( ( ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
							{
								box_collider.center = new Vector3(-0.3f, 0, 3.8f);
								box_collider.size = new Vector3(7.33f, 0.5f, 2.1f);
								FMODsound.walking = false;
								FMODsound.cycling_on = true;
								FMODsound.oldbike_cycling_off = true;
								framePlay(28, 32);
							}
							else
							{
								if ( ( ( MASTER_CONTROL.onoldbike ) && ( !MASTER_CONTROL.onbike ) ) )
								{
									box_collider.center = new Vector3(-0.3f, 0, 3.8f);
									box_collider.size = new Vector3(7.33f, 0.5f, 2.1f);
									FMODsound.walking = false;
									FMODsound.cycling_off = true;
									FMODsound.oldbike_cycling_on = true;
									framePlay(51, 55);
								}
							}
						}
						lastmove = "left";
					}
					else
					{
						// The second condition moves the player right even while an animation
						// plays, as long as PrintFloat last stored "RIGHT".
						if ( ( ( ( Input.GetAxis("Horizontal") > 0.01f ) && ( !animation.isPlaying ) ) || ( ( anitest == "RIGHT" ) && ( animation.isPlaying ) )))
						{
							transform.Translate(-1 * speed * Time.deltaTime, 0, 0);
							if ( ( ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
							{
								if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
								{
									box_collider.center = new Vector3(-0.25f, 0, -0.88f);
									box_collider.size = new Vector3(4.9f, 0.5f, 7.5f);
								}
								else
								{
									box_collider.center = new Vector3(0, 0, 2.2f);
									box_collider.size = new Vector3(5.32f, 0.5f, 1.75f);
								}
								FMODsound.walking = true;
								FMODsound.cycling_off = true;
								FMODsound.oldbike_cycling_off = true;
								framePlay(5, 9);
							}
							else
							{
								if ( ( ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
								{
									box_collider.center = new Vector3(0.3f, 0, 3.8f);
									box_collider.size = new Vector3(7.33f, 0.5f, 2.1f);
									FMODsound.walking = false;
									FMODsound.cycling_on = true;
									FMODsound.oldbike_cycling_off = true;
									framePlay(23, 27);
								}
								else
								{
									if ( ( ( MASTER_CONTROL.onoldbike ) && ( !MASTER_CONTROL.onbike ) ) )
									{
										box_collider.center = new Vector3(0.3f, 0, 3.8f);
										box_collider.size = new Vector3(7.33f, 0.5f, 2.1f);
										FMODsound.walking = false;
										FMODsound.cycling_off = true;
										FMODsound.oldbike_cycling_on = true;
										framePlay(46, 50);
									}
								}
							}
							lastmove = "right";
						}
						else
						{
							// With no movement input, the player shows a still frame for lastmove.
							// On foot these are 1 for down, 13 for up, 9 for left and 5 for right.
							if ( ( ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
							{
								if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
								{
									box_collider.center = new Vector3(0, 0, -0.88f);
									box_collider.size = new Vector3(5.32f, 0.5f, 7.5f);
								}
								else
								{
									box_collider.center = new Vector3(0, 0, 2.2f);
									box_collider.size = new Vector3(5.32f, 0.5f, 1.75f);
								}
								// The value "poo" is handled the same as "down". If lastmove
								// matches nothing, for example a null value before any move, the
								// frame is not changed.
								if ( ( lastmove == "poo" ) )
								{
									FMODsound.walking = false;
									frame = 1;
									// Frame 1 gives a texture offset of y = 1 - 0.015625 =
									// 0.984375.
									renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
								}
								else
								{
									if ( ( lastmove == "down" ) )
									{
										FMODsound.walking = false;
										frame = 1;
										renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
									}
									else
									{
										if ( ( lastmove == "up" ) )
										{
											FMODsound.walking = false;
											frame = 13;
											renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
										}
										else
										{
											if ( ( lastmove == "left" ) )
											{
												FMODsound.walking = false;
												if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
												{
													box_collider.center = new Vector3(0.25f, 0, -0.88f);
													box_collider.size = new Vector3(4.9f, 0.5f, 7.5f);
												}
												frame = 9;
												renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
											}
											else
											{
												if ( ( lastmove == "right" ) )
												{
													FMODsound.walking = false;
													if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
													{
														box_collider.center = new Vector3(-0.25f, 0, -0.88f);
														box_collider.size = new Vector3(4.9f, 0.5f, 7.5f);
													}
													frame = 5;
													renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
												}
											}
										}
									}
								}
							}
							else
							{
								// Still frames on the bike are 17 for down, 32 for up, 27 for left
								// and 22 for right, and the cycling sound is switched off.
								if ( ( ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) ) )
								{
									box_collider.center = new Vector3(0, 0, 2.5f);
									box_collider.size = new Vector3(4, 0.5f, 4.35f);
									if ( ( lastmove == "poo" ) )
									{
										FMODsound.cycling_off = true;
										frame = 17;
										renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
									}
									else
									{
										if ( ( lastmove == "down" ) )
										{
											FMODsound.cycling_off = true;
											box_collider.center = new Vector3(0, 0, 2.5f);
											box_collider.size = new Vector3(4, 0.5f, 4.35f);
											frame = 17;
											renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
										}
										else
										{
											if ( ( lastmove == "up" ) )
											{
												FMODsound.cycling_off = true;
												box_collider.center = new Vector3(0, 0, 2.5f);
												box_collider.size = new Vector3(4, 0.5f, 4.35f);
												frame = 32;
												renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
											}
											else
											{
												if ( ( lastmove == "left" ) )
												{
													FMODsound.cycling_off = true;
													box_collider.center = new Vector3(-0.3f, 0, 3.8f);
													box_collider.size = new Vector3(7.33f, 0.5f, 2.1f);
													frame = 27;
													renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
												}
												else
												{
													if ( ( lastmove == "right" ) )
													{
														FMODsound.cycling_off = true;
														box_collider.center = new Vector3(0.3f, 0, 3.8f);
														box_collider.size = new Vector3(7.33f, 0.5f, 2.1f);
														frame = 22;
														renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
													}
												}
											}
										}
									}
								}
								else
								{
									// Still frames on the old bike are 40 for down, 55 for up, 50
									// for left and 45 for right.
									if ( ( ( MASTER_CONTROL.onoldbike ) && ( !MASTER_CONTROL.onbike ) ) )
									{
										box_collider.center = new Vector3(0, 0, 2.5f);
										box_collider.size = new Vector3(4, 0.5f, 4.35f);
										if ( ( lastmove == "poo" ) )
										{
											FMODsound.oldbike_cycling_off = true;
											frame = 40;
											renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
										}
										else
										{
											if ( ( lastmove == "down" ) )
											{
												FMODsound.oldbike_cycling_off = true;
												box_collider.center = new Vector3(0, 0, 2.5f);
												box_collider.size = new Vector3(4, 0.5f, 4.35f);
												frame = 40;
												renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
											}
											else
											{
												if ( ( lastmove == "up" ) )
												{
													FMODsound.oldbike_cycling_off = true;
													box_collider.center = new Vector3(0, 0, 2.5f);
													box_collider.size = new Vector3(4, 0.5f, 4.35f);
													frame = 55;
													renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
												}
												else
												{
													if ( ( lastmove == "left" ) )
													{
														FMODsound.oldbike_cycling_off = true;
														box_collider.center = new Vector3(-0.3f, 0, 3.8f);
														box_collider.size = new Vector3(7.33f, 0.5f, 2.1f);
														frame = 50;
														renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
													}
													else
													{
														if ( ( lastmove == "right" ) )
														{
															FMODsound.oldbike_cycling_off = true;
															box_collider.center = new Vector3(0.3f, 0, 3.8f);
															box_collider.size = new Vector3(7.33f, 0.5f, 2.1f);
															frame = 45;
															renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// This is reached on each frame while killed stays set, so a new Anothertry starts on each
		// frame. The first one to finish reloads the scene.
		if ( ( killed ) && ( !MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) )
		{
			// FreezeAll stops the rigidbody from moving or rotating while the death plays. Outside
			// NIGHTMARE_WORLD, framePlay(39, 40) holds frame 39.
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			if ( ( Application.loadedLevelName != "NIGHTMARE_WORLD" ) )
			{
				framePlay(39, 40);
			}
			StartCoroutine(Anothertry()) ;
		}
		else
		{
			if ( ( killed ) && ( MASTER_CONTROL.onbike ) && ( !MASTER_CONTROL.onoldbike ) )
			{
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				// Bike and old-bike deaths hold frames 37 and 60.
				framePlay(37, 38);
				StartCoroutine(Anothertry()) ;
			}
			else
			{
				if ( ( killed ) && ( MASTER_CONTROL.onoldbike ) && ( !MASTER_CONTROL.onbike ) )
				{
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					framePlay(60, 61);
					StartCoroutine(Anothertry()) ;
				}
				else
				{
					// While the neighbour's anidirection is "PUNCH", the player on foot shows
					// frame 38. The same value also blocks movement in the gate above.
					if ( ( ANGRY_NEIGHBOUR.anidirection == "PUNCH" ) && ( !MASTER_CONTROL.onbike ) )
					{
						framePlay(38, 39);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Loops over frames bot to top-1, stepping once per framerate. A frame outside the range jumps
	/// to bot first. For example, framePlay(1, 5) shows 1, 2, 3 and 4, then wraps to 1. When top is
	/// bot+1, one frame is held.
	/// </summary>
	public virtual void framePlay ( int bot , int top  )
	{
		if ( ( frame < bot ) || ( frame > top ))
		{
			frame = bot;
		}
		if ( ( !( Time.time <= nextframe ) ))
		{
			if ( ( frame < top ) )
			{
				if ( ( !MASTER_CONTROL.onbike ) )
				{
					// Both branches write the same offset, so the frame steps the same way whether
					// or not the player is on the bike.
					renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
					frame ++;
				}
				if ( ( MASTER_CONTROL.onbike ) )
				{
					renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
					frame ++;
				}
			}
			if ( ( frame >= top ) )
			{
				frame = bot;
			}
			// The next step is scheduled only when a step was allowed, so calling this more often
			// does not speed up the animation.
			nextframe = Time.time + framerate;
		}
	}
	
	/// <summary>
	/// Rescales v so that its length equals its largest absolute component. A diagonal step
	/// therefore covers the same distance as one axis step. A zero vector stays zero.
	/// </summary>
	public virtual Vector3 Sphericize ( Vector3 v  )
	{
		float absX = Mathf.Abs(v.x);
		float absY = Mathf.Abs(v.y);
		float absZ = Mathf.Abs(v.z);
		float largest = Mathf.Max(absX,Mathf.Max(absY,absZ));
		return ( v.normalized * largest );
	}
	
	/// <summary>
	/// Stores the value in anitest, which the right-move test in Update reads, and writes it to the
	/// Unity log.
	/// </summary>
	public virtual void PrintFloat ( string theValue  )
	{
		Debug.Log(("PrintFloat is called with a value of " + theValue));
		anitest = theValue;
	}
	
	/// <summary>
	/// Both car tags and the dot kill the player. The car case also records where the bike was
	/// left.
	/// </summary>
	public virtual void OnCollisionEnter ( Collision hit  )
	{
		if ( ( ( hit.gameObject.tag == "CAR_TOP" ) || ( hit.gameObject.tag == "CAR_BOT" ) ))
		{
			if ( ( GameObject.FindWithTag("BIKE_TEXT") != null ) )
			{
				// Each text that is still on screen is made to finish typing at once before the
				// death.
				bike_target.StopCoroutine("typeText");
				bike_target.finishtypeText() ;
			}
			if ( ( GameObject.FindWithTag("ROAD_BOT_TEXT") != null ) )
			{
				road_bot_target.StopCoroutine("typeText");
				road_bot_target.finishtypeText() ;
			}
			if ( ( GameObject.FindWithTag("ROAD_LEFT_TEXT") != null ) )
			{
				road_left_target.StopCoroutine("typeText");
				road_left_target.finishtypeText() ;
			}
			if ( ( GameObject.FindWithTag("ROAD_RIGHT_TEXT") != null ) )
			{
				road_right_target.StopCoroutine("typeText");
				road_right_target.finishtypeText() ;
			}
			if ( ( GameObject.FindWithTag("FORGOT_BAG") != null ) )
			{
				forgot_bag_target.StopCoroutine("typeText");
				forgot_bag_target.finishtypeText() ;
			}
			killed = true;
			FMODsound.walking = false;
			FMODsound.cycling_off = true;
			FMODsound.oldbike_cycling_off = true;
			// The hit sound plays only for the first car collision on this instance. The rest of
			// the death state is set again on every collision.
			if ( ( !once ) )
			{
				FMODsound.hitbycar = true;
				once = true;
			}
			// The bike is recorded in the scene of the crash. In OUTSIDE_APART, while the player
			// rides the new bike, a fixed bike vector is also stored.
			MASTER_CONTROL.bikelocation = Application.loadedLevelName;
			if ( ( ( ( MASTER_CONTROL.bikelocation == "OUTSIDE_APART" ) && ( MASTER_CONTROL.onbike ) ) ))
			{
				MASTER_CONTROL.bikevector = new Vector3(1.15f, 1, 0);
			}
			MASTER_CONTROL.killedstate = true;
		}
		// Touching the dot ends the fears text and raises the bed-death flag. The pull in Update
		// then uses its stronger killed rate.
		if ( ( hit.gameObject.tag == "DOT_OF_DEATH" ) )
		{
			if ( ( GameObject.FindWithTag("FEARS_TEXT") != null ) )
			{
				fearstarget.StopCoroutine("typeText");
				fearstarget.finishtypeText() ;
			}
			UnityEngine.Object.Destroy(GameObject.FindWithTag("FEARS_TEXT"));
			BED_DEATH.bed_death = true;
			killed = true;
			MASTER_CONTROL.killedstate = true;
		}
	}
	
	/// <summary>
	/// In NIGHTMARE_WORLD this waits 5.25 seconds, with the dead-player and fade-out flags raised
	/// along the way. Other scenes wait 3 seconds. Then it silences the ambience, car and beep
	/// sounds, waits 0.25 seconds and reloads the current scene.
	/// </summary>
	public IEnumerator Anothertry ()
	{
		if ( ( Application.loadedLevelName == "NIGHTMARE_WORLD" ) )
		{
			yield return new WaitForSeconds(1);
			PNG_SEQ_DS.playerdead = true;
			yield return new WaitForSeconds(3);
			MASTER_CONTROL.fadeout = true;
			yield return new WaitForSeconds(1.25f);
		}
		else
		{
			if ( ( Application.loadedLevelName != "NIGHTMARE_WORLD" ) )
			{
				yield return new WaitForSeconds(3);
			}
		}
		if ( ( Application.loadedLevelName == "OUTSIDE_SHOP" ) )
		{
			MASTER_CONTROL.killedoutsideshop = true;
		}
		FMODsound.guide_ambience_off = true;
		FMODsound_car.car_off = true;
		FMODsound.beep_off = true;
		yield return new WaitForSeconds(0.25f);
		// killedstate is cleared just before the reload, so the reloaded scene does not start in
		// the killed state.
		MASTER_CONTROL.killedstate = false;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Stores the direction in this instance's anidirection. Update reads
	/// ANGRY_NEIGHBOUR.anidirection instead.
	/// </summary>
	public virtual void PrintStringPlayer ( string direction  )
	{
		anidirection = direction;
	}
	
	public IEnumerator Techno_Off ()
	{
		// The pitch ramp runs at the same time as the steps below, which take 1.75 seconds before
		// the music is switched off.
		StartCoroutine(Music_Slowdown(0, 1, 1.5f)) ;
		keydown_once = true;
		FMODsound.circuit_switch = true;
		CIRCUIT_DOOR.circuidoorlocked = true;
		yield return new WaitForSeconds(1);
		CIRCUIT_DOOR.circuidoorclose = true;
		yield return new WaitForSeconds(0.75f);
		FMODsound_techno.techno_off = true;
	}
	
	/// <summary>
	/// i rises by deltaTime/pitchtime on each frame until it reaches 1. For example, with pitchtime
	/// 1.5 the pitch goes from startpitch to endpitch over about 1.5 seconds. The last value
	/// written can be slightly past endpitch only if Lerp did not clamp, and Mathf.Lerp does clamp.
	/// </summary>
	public IEnumerator Music_Slowdown ( float startpitch , float endpitch , float pitchtime  )
	{
		float i = 0;
		float rate = 1f / pitchtime;
		while ( ( i < 1f ) )
		{
			i += Time.deltaTime * rate;
			FMODsound_techno.techno_pitch = Mathf.Lerp(startpitch, endpitch, i);
			yield return null;
		}
	}
	
	/// <summary>
	/// Update starts this on each frame while freeze is true, so the freeze animation is replayed.
	/// After 0.05 seconds it starts the installation, or in HALLWAY it starts freezey once.
	/// </summary>
	public IEnumerator playanifreeze ()
	{
		animation.Play("PLAYER_FREEZE");
		yield return new WaitForSeconds(0.05f);
		if ( ( Application.loadedLevelName == "JANITOR_INSTALLATION" ) )
		{
			INSTALLATION_MASTER.startinstallation = true;
		}
		else
		{
			if ( ( ( Application.loadedLevelName == "HALLWAY" ) && ( freezeonce ) ))
			{
				StartCoroutine(freezey()) ;
				freezeonce = false;
			}
		}
	}
	
	/// <summary>
	/// Ends the hallway freeze 5.3 seconds after arrival. Clearing gg and freeze lets a later
	/// scripted walk run setup again.
	/// </summary>
	public IEnumerator freezey ()
	{
		yield return new WaitForSeconds(5.3f);
		gg = false;
		animation.Stop("PLAYER_FREEZE");
		freeze = false;
	}
	
	/// <summary>
	/// The sitting sequence hides the player, raises FULLSCREEN_ART.off for 4 seconds, then shows
	/// the player again and unblocks movement. It takes about 5 seconds in all.
	/// </summary>
	public IEnumerator playanifreezebench ()
	{
		renderer.enabled = false;
		yield return new WaitForSeconds(0.5f);
		FULLSCREEN_ART.off = true;
		yield return new WaitForSeconds(4);
		FULLSCREEN_ART.off = false;
		yield return new WaitForSeconds(0.5f);
		FMODsound.jump_on_bench = true;
		sitting = false;
		renderer.enabled = true;
		stopplayer1 = false;
		keydown_once_bench = false;
	}
	
	/// <summary>
	/// Hides the player, fades out after 1 second, then loads NIGHTMARE_WORLD 2 seconds later with
	/// doorEntered set for that scene.
	/// </summary>
	public IEnumerator playanifreezebed ()
	{
		renderer.enabled = false;
		yield return new WaitForSeconds(1);
		MASTER_CONTROL.fadeout = true;
		yield return new WaitForSeconds(2);
		MASTER_CONTROL.doorEntered = "TO_NIGHTMARE_WORLD";
		Application.LoadLevel("NIGHTMARE_WORLD");
	}
	
	/// <summary>
	/// Opens the door, spawns the neighbour at a fixed point facing 180 degrees and plays its
	/// animation for 4.55 seconds. Then it destroys the neighbour and closes the door. The lookup
	/// by tag relies on the spawned prefab carrying the ANGRY_NEIGHBOUR tag.
	/// </summary>
	public IEnumerator neighbourani ()
	{
		yield return new WaitForSeconds(1);
		NEIGHBOUR_DOOR.neigh_open = true;
		yield return new WaitForSeconds(1);
		GameObject angry = (GameObject)Instantiate(angry_prefab, new UnityEngine.Vector3(0.8f, 1, 0.5f), UnityEngine.Quaternion.Euler(0, 180, 0));
		angry.name = "ANGRY_NEIGHBOUR";
		GameObject angryneigh = GameObject.FindWithTag("ANGRY_NEIGHBOUR");
		angryneigh.animation.Play("ANGRY_NEIGHBOUR_ANI");
		yield return new WaitForSeconds(0.25f);
		yield return new WaitForSeconds(4.3f);
		angryneigh.animation.Stop("ANGRY_NEIGHBOUR_ANI");
		yield return new WaitForSeconds(0.25f);
		UnityEngine.Object.Destroy(GameObject.FindWithTag("ANGRY_NEIGHBOUR"));
		yield return new WaitForSeconds(0.25f);
		NEIGHBOUR_DOOR.neigh_close = true;
	}
	
	public IEnumerator shopintroani ()
	{
		// The left wall is turned off while the parent animation carries the player in. After
		// 1.075 seconds the wall is turned back on, the player faces right and is detached from
		// the parent, and movement is allowed.
		GameObject wallLeft = GameObject.FindWithTag("WALL_LEFT");
		wallLeft.SetActive(false);
		FMODsound.bikespeed = 0.35f;
		FMODsound.cycling_on = true;
		GameObject.FindWithTag("PLAYER_PARENT").animation.Play("OUTSIDE_SHOP_INTRO");
		yield return new WaitForSeconds(1.075f);
		lastmove = "right";
		wallLeft.SetActive(true);
		introplaying = false;
		MASTER_CONTROL.outsideshoparrived = true;
		GameObject.FindWithTag("PLAYER").transform.parent = null;
		BICYCLE_SCRIPT.inrange = true;
	}
	
	/// <summary>
	/// The same sequence as shopintroani, but for the old bike and the G&amp;M arrival flag.
	/// </summary>
	public IEnumerator GMintroani ()
	{
		GameObject wallLeft = GameObject.FindWithTag("WALL_LEFT");
		wallLeft.SetActive(false);
		FMODsound.bikespeed = 0.35f;
		FMODsound.oldbike_cycling_on = true;
		GameObject.FindWithTag("PLAYER_PARENT").animation.Play("OUTSIDE_SHOP_INTRO");
		yield return new WaitForSeconds(1.075f);
		lastmove = "right";
		wallLeft.SetActive(true);
		introplaying = false;
		MASTER_CONTROL.outsideGMarrived = true;
		GameObject.FindWithTag("PLAYER").transform.parent = null;
		BICYCLE_SCRIPT.inrange = true;
	}
	
	/// <summary>
	/// Movement and the pull stay off for four seconds. Then the dot is spawned at (1, 1, -1.75)
	/// and named, so later lookups find it.
	/// </summary>
	public IEnumerator nightmarebegins ()
	{
		yield return new WaitForSeconds(4);
		nightmarebegin = true;
		GameObject dot = (GameObject)Instantiate(dot_prefab, new UnityEngine.Vector3(1, 1, -1.75f), UnityEngine.Quaternion.Euler(0, 180, 0));
		dot.name = "DOT_OF_DEATH";
	}
	
	/// <summary>
	/// Footsteps are silenced before and after the 0.2-second wait. Then the death state is set and
	/// baginrange is cleared, so the bag cannot trigger again.
	/// </summary>
	public IEnumerator bag_bang ()
	{
		FMODsound.walking = false;
		yield return new WaitForSeconds(0.2f);
		FMODsound.walking = false;
		killed = true;
		MASTER_CONTROL.killedstate = true;
		baginrange = false;
	}
	
	public IEnumerator BeginGA ()
	{
		yield return new WaitForSeconds(2);
		FMODmusicGRAVE.begin_GA = true;
	}
	
	/// <summary>
	/// Update calls this on each frame of a scripted walk. Until setup has set pauseonce, it starts
	/// setup. After that it drives lerpy, measuring from the current position.
	/// </summary>
	public virtual void pause ()
	{
		if ( ( !pauseonce ) )
		{
			StartCoroutine(setup()) ;
		}
		else
		{
			startPoint = transform.position;
			lerpy();
		}
	}
	
	/// <summary>
	/// Waits 2 seconds in HALLWAY and 2.5 seconds in the other two scenes. Then it records
	/// startTime and sets pauseonce and gg, which ends the wait.
	/// </summary>
	public IEnumerator setup ()
	{
		if ( ( ( !gg ) && ( !pauseonce ) ))
		{
			startTime = Time.time;
			if ( ( Application.loadedLevelName == "HALLWAY" ) )
			{
				yield return new WaitForSeconds(2);
			}
			else
			{
				if ( ( Application.loadedLevelName == "MUSEUM_HALLWAY_ABC" ) )
				{
					yield return new WaitForSeconds(2.5f);
				}
				else
				{
					if ( ( Application.loadedLevelName == "JANITOR_INSTALLATION" ) )
					{
						yield return new WaitForSeconds(2.5f);
					}
				}
			}
			// startTime is taken after the delay, so the walk's timing starts when the player
			// actually begins walking.
			startTime = Time.time;
			pauseonce = true;
			gg = true;
		}
	}
	
	/// <summary>
	/// Walks the player to a fixed point for each scene, with a matching walk animation and facing.
	/// </summary>
	public virtual void lerpy ()
	{
		FMODsound.walking = true;
		if ( ( Application.loadedLevelName == "HALLWAY" ) )
		{
			transform.Translate(speed * Time.deltaTime, 0, 0);
			framePlay(9, 13);
			lastmove = "right";
		}
		else
		{
			if ( ( Application.loadedLevelName == "MUSEUM_HALLWAY_ABC" ) )
			{
				transform.Translate(0, 0, -1 * speed * Time.deltaTime);
				framePlay(13, 17);
				lastmove = "down";
			}
			else
			{
				// In JANITOR_INSTALLATION the animation depends on the starting side. A z of 0 or
				// more plays frames 1 to 4, and a negative z plays frames 13 to 16. Either way the
				// facing is "down".
				if ( ( ( Application.loadedLevelName == "JANITOR_INSTALLATION" ) && ( !( startPoint.z < 0 ) )))
				{
					transform.Translate(0, 0, -1 * speed * Time.deltaTime);
					framePlay(1, 5);
					lastmove = "down";
				}
				if ( ( ( Application.loadedLevelName == "JANITOR_INSTALLATION" ) && ( !( startPoint.z >= 0 ) )))
				{
					transform.Translate(0, 0, -1 * speed * Time.deltaTime);
					framePlay(13, 17);
					lastmove = "down";
				}
			}
		}
		Vector3 endPoint = Vector3.zero;
		if ( ( Application.loadedLevelName == "HALLWAY" ) )
		{
			endPoint = new Vector3(0.251f, 1, 1.75f);
		}
		else
		{
			if ( ( Application.loadedLevelName == "MUSEUM_HALLWAY_ABC" ) )
			{
				endPoint = new Vector3(secretdoor_update, 1, 0);
			}
			else
			{
				if ( ( Application.loadedLevelName == "JANITOR_INSTALLATION" ) )
				{
					endPoint = new Vector3(0, 1, 0);
				}
			}
		}
		// startPoint is the current position, so this moves the player 1.5 × elapsed units toward
		// the end on each frame. Lerp clamps the result at the end. For example, after 0.5 seconds
		// each frame covers up to 0.75 units, so the player speeds up until it lands on the end
		// point.
		float pathLength = Vector3.Distance(startPoint, endPoint);
		float totalTimeForPath = pathLength / 1.5f;
		transform.position = Vector3.Lerp(startPoint, endPoint, (Time.time - startTime) / totalTimeForPath);
		// Arrival is detected with Unity's tolerant Vector3 equality. The player is then nudged
		// 0.001 away from the target, so this test cannot match again, and freeze is set.
		if ( ( ( Application.loadedLevelName == "HALLWAY" ) && ( transform.position == new Vector3(0.251f, 1, 1.75f) ) ))
		{
			transform.position = new Vector3(0.25f, 1, 1.75f);
			stopplayer0 = false;
			freezeonce = true;
			freeze = true;
			keydown_once = false;
		}
		else
		{
			if ( ( ( Application.loadedLevelName == "MUSEUM_HALLWAY_ABC" ) && ( transform.position == new Vector3(secretdoor_update, 1, 0) ) ))
			{
				// The player stops 0.1 short of the door's x, and the door opens.
				// secretdoorcomplete also stops the MUSEUM_HALLWAY_ABC branch in Update from
				// running again.
				transform.position = new Vector3(secretdoor_update - 0.1f, 1, 0);
				SECRET_DOOR_SCRIPT.secret_door_open = true;
				stopplayer2 = false;
				doorfound_once = true;
				freeze = true;
				MASTER_CONTROL.secretdoorcomplete = true;
			}
			else
			{
				if ( ( ( Application.loadedLevelName == "JANITOR_INSTALLATION" ) && ( transform.position == new Vector3(0, 1, 0) ) ))
				{
					// The player is raised 0.01, so the arrival test stops matching. Setting
					// freeze leads playanifreeze to start the installation.
					transform.position = new Vector3(0, 1.01f, 0);
					stopplayer3 = false;
					freeze = true;
					installationstarted_once = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Stores the ANGRY_NEIGHBOUR object in the angryneigh field. The field stays null if none
	/// exists.
	/// </summary>
	public void Main ()
	{
		angryneigh = GameObject.FindWithTag("ANGRY_NEIGHBOUR");
	}
}
