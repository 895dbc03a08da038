/*
 * Puts the static fields that scripts share across scenes back to their starting values when this
 * component's Awake runs. Static fields keep their values across scene loads in Unity, so without
 * this reset the sound cues, story progress, seeds and animation state left by one session would
 * still hold in the next. Most fields go back to false, 0 or null. Some start at other values,
 * such as true, 0.35, 0.5, 1 or -1, and those are the values the scripts that read them treat as
 * the opening state.
 */
using UnityEngine;

public class RESET_STATIC_VARIABLES : MonoBehaviour {
		
	/// <summary>
	/// Each line overwrites one static, so the order matters only where the same field is written
	/// twice; the later write stands.
	/// </summary>
	void Awake(){
		// The FMODsound flags are cue flags that gameplay code raises, as SECRET_DOOR_SCRIPT does
		// with doorclosed and dooropen. Clearing them keeps a cue raised in the last session from
		// still reading true after the reload.
		FMODsound.beep_off 					    = false;
		FMODsound.walking 					    = false;
		FMODsound.eating 					    = false;
		FMODsound.banana_walk 				    = false;
		FMODsound.angry_walking 			    = false;
        FMODsound.janitor_walking_start         = false;
        FMODsound.janitor_walking_end           = false;
		FMODsound.snail_mus_start			    = false;
		FMODsound.snail_mus_end				    = false;
        FMODsound.snail_sing_start              = false;
        FMODsound.snail_sing_end                = false;
		FMODsound.dot_start					    = false;
		FMODsound.dot_end					    = false;
		FMODsound.number_collected			    = false;
		// Numeric companions of the cue flags, such as pitch, strength, rate and seek values,
		// return to 0 rather than to a mid value.
		FMODsound.collected_pitch			    = 0;
		FMODsound.dream_start 				    = false;
		FMODsound.hitbycar 					    = false;
		FMODsound.bike_boost                    = false;
		// guide_ambience_on and guide_on start true while their off partners start false, so the
		// guide sound and its ambience begin in the on state.
		FMODsound.guide_ambience_on 		    = true;
		FMODsound.guide_ambience_off 		    = false;
		FMODsound.guide_on 					    = true;
		FMODsound.guide_off 				    = false;
		FMODsound.fmodpunch					    = false;
		FMODsound.doorclosed				    = false;
		FMODsound.dooropen					    = false;
        FMODsound.dingding                      = false;
		FMODsound.dingding2					    = false;
		FMODsound.player_selected			    = false;
		// All four bike speed values restart at 0.35, not at 0, matching one another so the player
		// and stranger bike cues begin at the same setting.
		FMODsound.bikespeed					    = 0.35f;
		FMODsound.oldbikespeed				    = 0.35f;
        FMODsound.stranger_bikespeed            = 0.35f;
        FMODsound.stranger_newbikespeed         = 0.35f;
		FMODsound.cycling_on 				    = false;
		FMODsound.cycling_off 				    = false;
		FMODsound.oldbike_cycling_on		    = false;
		FMODsound.oldbike_cycling_off 		    = false;
        FMODsound.stranger_cycling_off          = false;
        FMODsound.stranger_cycling_on           = false;
        FMODsound.stranger_newcycling_on        = false;
        FMODsound.stranger_newcycling_off       = false;
		FMODsound.ideacollected				    = false;
		FMODsound.idea_pitch				    = 0;
		FMODsound.bang 						    = false;
		FMODsound.end_mus					    = false;
		FMODsound.player_talking			    = false; 
		FMODsound.shopkeeper_talking 		    = false;
		FMODsound.security_talking 			    = false;
        FMODsound.janitor_talking               = false;
		FMODsound.item_used					    = false;
		FMODsound.jump_off_bike				    = false;
		FMODsound.jump_on_bench				    = false;
		FMODsound.beaming_down				    = false;
		FMODsound.beaming_down_end			    = false;
		FMODsound.raining 					    = false;
		FMODsound.raining_end 				    = false;
		// rain_strength and wind_strength (below) restart at 0, which is consistent with the
		// raining and wind_on flags being cleared.
		FMODsound.rain_strength 			    = 0;
		FMODsound.wind_on 					    = false;
		FMODsound.wind_off 					    = false;
		FMODsound.wind_strength 			    = 0;
		FMODsound.lighton 					    = false;
		FMODsound.circuit_switch 			    = false;
		FMODsound.night_mus_on 				    = false;
		FMODsound.night_mus_off 			    = false;
		FMODsound.flowers_grow 				    = false;
		FMODsound.stranger_boost			    = false;
		FMODsound.transaction				    = false;
		FMODsound.begin_heart				    = false;
		FMODsound.end_heart					    = false;
		FMODsound.heart_rate				    = 0;
		FMODsound.beams_on					    = false;
		FMODsound.beams_off					    = false;
		FMODsound.teleport_on				    = false;
		FMODsound.teleport_off				    = false;
		FMODsound.teleport_seek				    = 0;
		FMODsound.ambience_on 				    = false;
		FMODsound.ambience_off 				    = false;
		FMODsound.ambience_pause_on 		    = false;
		FMODsound.ambience_pause_off 		    = false;
		FMODsound.apart_ambience_on			    = false;
		FMODsound.apart_ambience_off 		    = false;
		FMODsound.apart_ambience_pause_on	    = false;
		FMODsound.apart_ambience_pause_off  	= false;
		FMODsound.drips_on 					    = false;
		FMODsound.drips_off 				    = false;
		// The three floor values restart at 0.5, a midpoint rather than 0.
		FMODsound.floorvalue			  	    = 0.5f;
        FMODsound.angry_floorvalue			    = 0.5f;
        FMODsound.janitor_floorvalue            = 0.5f;
		// Football cues; neigh_door_open is a number here, not a flag, and restarts at 0.
		FMODsound_football.footballon		    = false;
		FMODsound_football.footballoff		    = false;
		FMODsound_football.neigh_door_open	    = 0;
		FMODsound_football.circuit_switch	    = false;
		FMODsound_football.football_pause_on    = false;
		FMODsound_football.football_pause_off	= false;
        FMOD_VIBES_ANI.vibbing				    = false;
		FMODsound_robin_grave.robin_go_grave    = false;
		FMODsound_robin_grave.robin_gone_grave  = false;
        // 0.5 is the same condition ROBIN1 writes with its first robin_go cue, in Awake and again
        // at frame 31. Starting here keeps a fresh load consistent with that first cue.
        FMODsound_robin.robin_condition         = 0.5f;
        FMODsound_robin.robin_go                = false;
        FMODsound_robin.robin_gone              = false;
        // CC_STATUS and BC_STATUS restart at 0.5, while the grave statuses GA_STATUS and GB_STATUS
        // restart at 0.
        FMODmusicCC.begin_CC				    = false;
		FMODmusicCC.end_CC					    = false;
		FMODmusicCC.reset_CC			        = false;
		FMODmusicCC.CC_STATUS				    = 0.5f;
		FMODsound_SHOP_MUS.shop_mus_on			= false;
		FMODsound_SHOP_MUS.shop_mus_off			= false;
		// shop_door_open restarts at 1, unlike the other numeric fields in this block.
		FMODsound_SHOP_MUS.shop_door_open		= 1;
		FMODsound_crowd.crowd_on			   	= false;
		FMODsound_crowd.crowd_off				= false;
		FMODsound_DALI.dali_on					= false;
		FMODsound_DALI.dali_off					= false;
		FMODsound_PICASSO.picasso_on			= false;
		FMODsound_PICASSO.picasso_off			= false;
		FMODsound_MARILYN.marilyn_on			= false;
		FMODsound_MARILYN.marilyn_off			= false;
		FMODmusicDEATH.playdeathmus 			= false;
		FMODsound_techno.techno_pitch			= 0;
		FMODsound_techno.techno_freq			= 0;
		FMODsound_techno.techno_spread			= 0;
		FMODsound_techno.techno_on				= false;
		FMODsound_techno.techno_off				= false;
		FMODmusicGRAVE.begin_GA					= false;
		FMODmusicGRAVE.end_GA					= false;
		FMODmusicGRAVE.begin_GB					= false;
		FMODmusicGRAVE.end_GB					= false;
		FMODmusicGRAVE.GB_STATUS				= 0;
		FMODmusicGRAVE.GA_STATUS				= 0;
		FMODmusicBC.begin_BC					= false;
		FMODmusicBC.end_BC						= false;
		FMODmusicBC.reset_BC					= false;
		FMODmusicBC.BC_STATUS					= 0.5f;
		FMODsound_POLLOCK.pollock_on			= false;
		FMODsound_POLLOCK.pollock_off			= false;
		FMODsound_STARRY.starry_on				= false;
		FMODsound_STARRY.starry_off				= false;
		FMODsound_car.car_off					= false;
		// Cue flags for collisions with room furniture and walls, plus the keys cue; all are
		// cleared.
		FMODsoundVIBES.wallbang_on				= false;
		FMODsoundVIBES.Sbang_on					= false;
		FMODsoundVIBES.tvbang_on				= false;
		FMODsoundVIBES.coffeetablebang_on		= false;
		FMODsoundVIBES.couchbang_on				= false;
		FMODsoundVIBES.bedbang_on				= false;
		FMODsoundVIBES.drawerbang_on			= false;
		FMODsoundVIBES.bookshelfbang_on			= false;
		FMODsoundVIBES.chairbang_on				= false;
		FMODsoundVIBES.sinkbang_on				= false;
		FMODsoundVIBES.cookerbang_on			= false;
		FMODsoundVIBES.kitchenbang_on			= false;
		FMODsoundVIBES.a_apartwallbang_on		= false;
		FMODsoundVIBES.b_apartwallbang_on		= false;
		FMODsoundVIBES.c_apartwallbang_on		= false;
		FMODsoundVIBES.keys_on					= false;
		FMODmusicINTRO.playdeathmus				= false;
		FMODmusicINTRO.begin_TM					= false;
		FMODmusicINTRO.end_TM					= false;
		// Trigger and animation flags for the ticket, the grave hint and the two eye sequences.
		TICKET_SCRIPT.ticketinrange				= false;
		HINT_ARROWS_GRAVE.grave_read			= false;
		PNG_SEQ_EYE_A.eyeopenA					= false;
		PNG_SEQ_EYE_A.eyeclosedA				= false;
		PNG_SEQ_EYE_B.eyeopenB					= false;
		PNG_SEQ_EYE_B.eyeclosedB				= false;
		// -1 is the marker that SECRET_DOOR_LOC_SEED.Awake checks. Restoring it makes the next
		// Awake there draw a new seed from Time.time, so SECRET_DOOR_POS can place the door in a
		// different slot this session. keyloc_seedval gets the same -1.
		SECRET_DOOR_LOC_SEED.secret_door_loc_seedval = -1;
		KEY_LOC_SEED_VALUE.keyloc_seedval			 = -1;
		// The two killed flags restart false; the character speeds in this method restart at 1.5,
		// their framerates at 0.1, and their animation-direction fields at null.
		PLAYER_CYCLE_TO_SHOP.killed_once			 = false;
		PLAYER_CYCLE_TO_SHOP.killed_once1			 = false;
		CAR_SPAWNER_TOP.stop_top					 = false;
		CAR_SPAWNER_BOT.stop_bot					 = false;
		ANGRY_NEIGHBOUR.speed 						 = 1.5f;
		ANGRY_NEIGHBOUR.anidirection				 = null;
		// circuit_angry_open restarts as an empty string, not null.
		ANGRY_NEIGHBOUR.circuit_angry_open			 = string.Empty;
		APART_EYES_CLOSED_MASTER.APARTeyesclosedtrigger = false;
		BAG_BANG.bang									= false;
		BED_DEATH.bed_death								= false;
		BICYCLE_SCRIPT.inrange							= false;
		CAR_SCRIPT.carlayer								= 0;
		CIRCUIT_DOOR.circuidoorclose					= false;
		CIRCUIT_DOOR.circuitopen						= false;
		CIRCUIT_DOOR.circuidoorlocked					= false;
		CIRCUIT_DOOR.locked								= false;
		CIRCUIT_DOOR.angry_open							= false;
		CIRCUIT_DOOR.angry_close						= false;
		CLOUDS.pullback									= 0;
		CREDITS_ROLL.roll								= false;
		DOT_OF_DEATH.dotshrink							= false;
		EYES_CLOSED_MASTER.eyesclosedtrigger			= false;
		FULLSCREEN_ART.off								= false;
		FULLSCREEN_ART.janitorcreated					= false;
		// robposX is read by ROBIN_FLY, which drops its ticket once its x reaches robposX - 12.5.
		// With robposX at 0, that point is x = -12.5 until the graveyard code sets it again.
		GRAVEYARDMASTER_2DARRAY.tilesorigin				= Vector2.zero;
		GRAVEYARDMASTER_2DARRAY.randomnumX				= 0;
		GRAVEYARDMASTER_2DARRAY.randomnumY				= 0;
		GRAVEYARDMASTER_2DARRAY.robposX					= 0;
		GRAVEYARDMASTER_2DARRAY.robposZ					= 0;
		// This grave seed restarts at 0, not at the -1 marker used by the door and key seeds.
		MAGIC_GRAVE_SEED.seedval						= 0;
		MAGIC_GRAVE_SEED.robmove						= false;
		CONTROL_RAINGRASS.magicgrave_pos				= Vector3.zero;
		CONTROL_RAINGRASS.brighten						= false;
		// Both counters restart at 1, not 0.
		IDEA_STREET_SCRIPT.countcontrol					= 1;
		IDEA_SYMBOL_SPAWNER.textcounter					= 1;
		INSTALLATION_MASTER.startinstallation			= false;
		INSTALLATION_MASTER.startpng					= false;
		// The janitor lever starts in the up position.
		JANITOR_LEVER_POS.lever_up						= true;
		JANITOR_MAIN_GALLERY.speed						= 1.5f;
		JANITOR_MAIN_GALLERY.framerate					= 0.1f;
		JANITOR_MAIN_GALLERY.anidirection				= null;
		JANITOR_MAIN_GALLERY.janitorcondition			= null;
		KEYS_IN_RANGE.keys_in_range						= false;
		KITCHEN_TABLE.eat_cornflakes					= false;
		MAGIC_BEAM.beaming								= false;
		// Story progress. robin1once and birdhasflown are cleared so ROBIN1 plays its take-off
		// again and ROBIN_SPAWNER may spawn its flyby again. gotticket is cleared so ROBIN_FLY no
		// longer destroys itself in Awake.
		MASTER_CONTROL.keeper							= 0;
		MASTER_CONTROL.doorEntered						= null;
		MASTER_CONTROL.bikepos							= null;
		MASTER_CONTROL.robin1once						= false;
		MASTER_CONTROL.bikelocation						= null;
		// neveronbike starts true while onbike and onoldbike start false.
		MASTER_CONTROL.neveronbike						= true;
		MASTER_CONTROL.onbike							= false;
		MASTER_CONTROL.onoldbike						= false;
		MASTER_CONTROL.bikevector						= Vector3.zero;
		MASTER_CONTROL.killedstate						= false;
		MASTER_CONTROL.rangeonce						= false;
		MASTER_CONTROL.outsideshoparrived				= false;
		MASTER_CONTROL.killedoutsideshop				= false;
		MASTER_CONTROL.oldbikeonce						= false;
		MASTER_CONTROL.gotmilk							= false;
		MASTER_CONTROL.buyingmilk						= false;
		MASTER_CONTROL.paidformilk						= false;
		MASTER_CONTROL.milk_icon_posted					= false;
		MASTER_CONTROL.gotticket						= false;
		MASTER_CONTROL.ticket_icon_posted				= false;
		MASTER_CONTROL.usedticket						= false;
		MASTER_CONTROL.birdhasflown						= false;
		MASTER_CONTROL.cartremoved						= false;
		MASTER_CONTROL.outsideGMarrived					= false;
		MASTER_CONTROL.janitor_exists					= false;
		MASTER_CONTROL.maindoorjammed					= false;
		MASTER_CONTROL.cart_in_hall						= false;
		MASTER_CONTROL.cart_gunshot						= false;
		MASTER_CONTROL.secretdoorfound					= false;
		MASTER_CONTROL.eyesclosed						= false;
		// With secretdoorcomplete false, SECRET_DOOR_SCRIPT in MUSEUM_HALLWAY_ABC starts the door
		// at frame 2's offset (0.5), the last frame of its closing run, instead of offset 0.
		MASTER_CONTROL.secretdoorcomplete				= false;
		MASTER_CONTROL.conversation_over				= false;
		MASTER_CONTROL.player_select					= null;
		MASTER_CONTROL.fadeout							= false;
		MASTER_CONTROL.combination_acquired				= false;
		MASTER_CONTROL.gotfive							= false;
		MASTER_CONTROL.five_icon_posted					= false;
		MASTER_CONTROL.gotthree							= false;
		MASTER_CONTROL.three_icon_posted				= false;
		MASTER_CONTROL.goteight							= false;
		MASTER_CONTROL.eight_icon_posted				= false;
		MASTER_CONTROL.needcombination					= false;
		MASTER_CONTROL.combination_used					= false;
		MASTER_CONTROL.got_keys							= false;
		MASTER_CONTROL.keys_icon_posted					= false;
		MASTER_CONTROL.keys_used						= false;
		MASTER_CONTROL.APARTeyesclosed					= false;
		// The snail starts present, at the fixed position (0.75, 1, -1.6).
		MASTER_CONTROL.snailexists						= true;
		MASTER_CONTROL.snailposition					= new Vector3(0.75f, 1f, -1.6f);
		MASTER_CONTROL.ticketposition					= Vector3.zero;
		MASTER_CONTROL.tickeronground					= false;
		MASTER_CONTROL.flowersgrown						= false;
		MASTER_CONTROL.grass_is_green					= false;
		MILK_SCRIPT.milkinrange							= false;
		NEIGHBOUR_DOOR.neigh_open						= false;
		NEIGHBOUR_DOOR.neigh_close						= false;
		// This index restarts at -1, not 0.
		NUMBERS_SPAWNER.i								= -1;
		PARK_HERE_OUTSIDE_SHOP.parkinrange				= null;
		PIANO.carlayer									= 0;
		PLAYER_CYCLE_TO_SHOP.speed						= 1.5f;
		PLAYER_CYCLE_TO_SHOP.framerate					= 0.1f;
		PLAYER_END_CREDITS.speed						= 1.5f;
		PLAYER_END_CREDITS.framerate					= 0.1f;
		PLAYER_END_CREDITS.anidirection					= null;
		PLAYER_END_CREDITS.beginendcredits				= false;
		PLAYER_SCRIPT.speed								= 1.5f;
		PLAYER_SCRIPT.lastmove							= null;
		PLAYER_SCRIPT.nightmarebegin					= false;
		// warp starts true while the other player state flags start false and the bench and move
		// references start null.
		PLAYER_SCRIPT.warp								= true;
		PLAYER_SCRIPT.pauseonce							= false;
		PLAYER_SCRIPT.sitting							= false;
		PLAYER_SCRIPT.bench_range						= false;
		PLAYER_SCRIPT.currentbench						= null;
		PLAYER_SCRIPT.freezebench						= false;
		PLAYER_SCRIPT.inbed								= false;
		PLAYER_SCRIPT.bed_range							= false;
		PLAYER_SCRIPT.baginrange						= false;
		PLAYER_SCRIPT.gg								= false;
		PNG_SEQ_DS.playerdead							= false;
		PNG_SEQ_DS.collected_all						= false;
		SECRET_DOOR_IN_RANGE.secret_door_in_range		= false;
		SECRET_DOOR_SCRIPT.secret_door_open				= false;
		// secret_door_close starts true, the same as its field initializer, so
		// SECRET_DOOR_SCRIPT.Update runs its closing frames after the next load.
		SECRET_DOOR_SCRIPT.secret_door_close			= true;
		// BGspeed restarts at 0 and the speed counter at 1.
		SPEED_CONTROL.BGspeed							= 0;
		SPEED_CONTROL.counter							= 1;
		STRANGER_CYCLE_TO_SHOP.speed					= 1.5f;
		STRANGER_CYCLE_TO_SHOP.statframerate			= 0.1f;
		STRANGER_OUTSIDE_SHOP.speed						= 1.5f;
		STRANGER_OUTSIDE_SHOP.framerate					= 0.1f;
		STRANGER_OUTSIDE_SHOP.anidirection				= null;
		STRANGER_OUTSIDE_SHOP.bikescenario				= null;
		// Conversation and door-check flags used by the dialogue; all are cleared.
		TEXT_CONTROL.oncetext1							= false;
		TEXT_CONTROL.oncetext2							= false;
		TEXT_CONTROL.oncecreatetext						= false;
		TEXT_CONTROL.finishedspeaking					= false;
		TEXT_CONTROL.saidhello							= false;
		TEXT_CONTROL.goodbyeonce						= false;
		TEXT_CONTROL.wasatdoor							= false;
		TEXT_CONTROL.checkeddoor						= false;
		FMOD_VIBES_ANI.vibbing				    		= false;
	}
}
