/*
 * Turns the player's distance to the static magicgrave_pos into audio parameters, a rain overlay
 * and a darkening tint. magicgrave_pos must be set before Start, which measures the route from a
 * fixed entrance point and places the rain and lighting goal transforms a quarter of the way along
 * it. Each Update writes FMODmusicGRAVE and FMODsound statics and, unless
 * MASTER_CONTROL.grass_is_green, tints the rain and dark materials. The once flags latch each
 * trigger until another branch clears it. GB_OFF and GA_OFF deactivate their objects after a
 * delay, and brighten starts a fade of dark_map2.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CONTROL_RAINGRASS : MonoBehaviour
{
	[NonSerialized]
	public static Vector3 magicgrave_pos;

	/// <summary>
	/// When set true, Update starts LightingFadeIn once, guarded by once6.
	/// </summary>
	[NonSerialized]
	public static bool brighten;

	private Vector3 entrance_pos;

	private float maindistance;

	private Vector3 rain_pos;

	private Vector3 lighting_pos;

	private Vector3 camera_pos;

	public Transform RAINgoalpos;

	public Transform LIGHTINGgoalpos;

	public Transform playerpos;

	private float RAINdistance;

	private float RAINpol;

	private float RAINmapin;

	private float RAINrangeend;

	private float RAINrangebegin;

	private float RAINfrom2;

	private float RAINto2;

	private float RAINfrom3;

	private float RAINto3;

	private float RAINposvalue;

	private float LIGHTINGdistance;

	private float LIGHTINGpol;

	private float LIGHTINGmapin;

	private float LIGHTINGrangeend;

	private float LIGHTINGrangebegin;

	private float LIGHTINGfrom2;

	private float LIGHTINGto2;

	private float LIGHTINGfrom3;

	private float LIGHTINGto3;

	private float LIGHTINGposvalue;

	public Material rainmaterial;

	public float RAINdist;

	public float LIGHTINGdist;

	private float current_pos;

	private float answer;

	private float roundanswer;

	private float fade_answer;

	private float GB_answer;

	private float GB_roundanswer;

	private float GB_begin_answer;

	private float heart_answer;

	private float heart_roundanswer;

	private float heart_begin_answer;

	private bool once;

	private bool once2;

	private bool once3;

	private bool once4;

	private bool once5;

	private bool once6;

	private bool once7;

	public GameObject GB_script;

	public GameObject GA_script;

	private bool rain_once;

	private bool rain_end_once;

	public Material[] darkmaterials;

	private float dark_map;

	private float dark_map2;

	private float GB_halfanswer;

	private float GA_halfanswer;

	/// <summary>
	/// RAINto2 and LIGHTINGto2 stay 0, so rain alpha spans 0 to 0.2 and the lighting value spans 0
	/// to 1. RAINfrom3 and LIGHTINGfrom3 also stay 0.
	/// </summary>
	public CONTROL_RAINGRASS()
	{
		entrance_pos = new Vector3(-5f, 0f, 0f);
		RAINfrom2 = 0.2f;
		LIGHTINGfrom2 = 1;
		rain_end_once = true;
		dark_map2 = 0.6f;
		GB_halfanswer = 0.5f;
		GA_halfanswer = 0.5f;
	}

	static CONTROL_RAINGRASS()
	{
		magicgrave_pos = Vector3.zero;
	}

	public virtual void Awake()
	{
		// The green-grass state starts with a transparent rain overlay and untinted materials.
		// Index 0 tints the player's own material instead of darkmaterials[0], so darkmaterials
		// needs at least 35 entries.
		if (MASTER_CONTROL.grass_is_green)
		{
			renderer.sharedMaterial = rainmaterial;
			Color rainColor = renderer.sharedMaterial.color;
			rainColor.a = 0f;
			renderer.sharedMaterial.color = rainColor;
			for (int index = 0; index < 35; index++)
			{
				if (index <= 34 && index > 0)
				{
					renderer.sharedMaterial = darkmaterials[index];
					Color darkColor = renderer.sharedMaterial.color;
					darkColor.r = 1f;
					darkColor.g = 1f;
					darkColor.b = 1f;
					renderer.sharedMaterial.color = darkColor;
				}
				if (index == 0)
				{
					Color playerColor = playerpos.renderer.material.color;
					playerColor.r = 1f;
					playerColor.g = 1f;
					playerColor.b = 1f;
					playerpos.renderer.material.color = playerColor;
				}
			}
			renderer.sharedMaterial = rainmaterial;
		}
	}

	public virtual void Start()
	{
		// Example: with magicgrave_pos at (95,0,0), maindistance is 100 and the rain and lighting
		// goals sit at x = 20.
		maindistance = Vector3.Distance(entrance_pos, magicgrave_pos);
		lighting_pos = Vector3.Lerp(entrance_pos, magicgrave_pos, 0.25f);
		camera_pos = Vector3.Lerp(entrance_pos, magicgrave_pos, 0.5f);
		rain_pos = Vector3.Lerp(entrance_pos, magicgrave_pos, 0.25f);
		Vector3 rainGoal = RAINgoalpos.transform.position;
		rainGoal.x = rain_pos.x;
		RAINgoalpos.transform.position = rainGoal;
		Vector3 lightingGoal = LIGHTINGgoalpos.transform.position;
		lightingGoal.x = lighting_pos.x;
		LIGHTINGgoalpos.transform.position = lightingGoal;
		lightingGoal = LIGHTINGgoalpos.transform.position;
		lightingGoal.z = lighting_pos.z;
		LIGHTINGgoalpos.transform.position = lightingGoal;
		// In that example RAINrangeend is 15 and RAINrangebegin 16, LIGHTINGrangeend 16 and
		// LIGHTINGrangebegin 23. If maindistance is below 36, RAINrangebegin is negative, every
		// distance exceeds it and RAINposvalue stays at RAINto2.
		RAINrangeend = maindistance * 0.25f - 10;
		RAINrangebegin = maindistance * 0.25f - 9;
		LIGHTINGrangeend = maindistance * 0.25f - 9;
		LIGHTINGrangebegin = maindistance * 0.25f - 2;
		RAINto3 = RAINrangebegin - RAINrangeend;
		LIGHTINGto3 = LIGHTINGrangebegin - LIGHTINGrangeend;
	}

	public virtual void Update()
	{
		if (brighten && !once6)
		{
			StartCoroutine_Auto(LightingFadeIn(1f));
			once6 = true;
		}
		current_pos = Vector3.Distance(playerpos.position, magicgrave_pos);
		// InverseLerp clamps, so this is 10 at the grave and 0 at maindistance or farther.
		GB_begin_answer = Mathf.Lerp(10f, 0f, Mathf.InverseLerp(0f, maindistance, current_pos));
		if (!MASTER_CONTROL.grass_is_green)
		{
			// A value above 2.5 means within 75% of maindistance: GB starts once. Dropping below
			// 1.5 (beyond 85%) ends it and rearms once2. Above 7.5 (within 25%) ends GB, swaps to
			// GA after GB_OFF's delay and clears once.
			if (!(GB_begin_answer <= 2.5f) && !once2)
			{
				GB_script.SetActive(true);
				FMODmusicGRAVE.begin_GB = true;
				once2 = true;
				once7 = true;
			}
			if (!(GB_begin_answer >= 1.5f) && once7)
			{
				FMODmusicGRAVE.end_GB = true;
				once7 = false;
				once2 = false;
			}
			if (!(GB_begin_answer <= 7.5f) && !once3)
			{
				FMODmusicGRAVE.end_GB = true;
				StartCoroutine_Auto(GB_OFF());
				once3 = true;
				once = false;
			}
		}
		// 4.99 within a quarter of maindistance, 0 beyond three quarters. Example with
		// maindistance 100 and current_pos 60: InverseLerp(0,50,35) = 0.7, giving 1.497, rounded
		// to 1.5 and bucketed to 1.5.
		GB_answer = Mathf.Lerp(4.99f, 0f, Mathf.InverseLerp(0f, maindistance * 0.5f, current_pos - maindistance * 0.25f));
		GB_roundanswer = Mathf.Round(GB_answer * 100f) / 100f;
		// Each bucket maps the rounded value to the midpoint of its unit interval. The answer
		// never exceeds 4.99, so one branch always matches.
		if (!(GB_roundanswer < 0) && !(GB_roundanswer >= 1))
		{
			GB_halfanswer = 0.5f;
		}
		else if (!(GB_roundanswer < 1) && !(GB_roundanswer >= 2))
		{
			GB_halfanswer = 1.5f;
		}
		else if (!(GB_roundanswer < 2) && !(GB_roundanswer >= 3))
		{
			GB_halfanswer = 2.5f;
		}
		else if (!(GB_roundanswer < 3) && !(GB_roundanswer >= 4))
		{
			GB_halfanswer = 3.5f;
		}
		else if (!(GB_roundanswer < 4) && !(GB_roundanswer >= 5))
		{
			GB_halfanswer = 4.5f;
		}
		FMODmusicGRAVE.GB_STATUS = GB_halfanswer;
		fade_answer = Mathf.Lerp(0f, 10f, Mathf.InverseLerp(0f, maindistance, current_pos));
		// Past 75% of maindistance in the green state, GA ends once. once is cleared only by the
		// GB end at the near side.
		if (MASTER_CONTROL.grass_is_green && !(fade_answer <= 7.5f) && !once)
		{
			FMODmusicGRAVE.end_GA = true;
			StartCoroutine_Auto(GA_OFF());
			once = true;
		}
		// 0 at the grave, 3.99 from half of maindistance outward, bucketed to 0.5 through 3.5.
		answer = Mathf.Lerp(0f, 3.99f, Mathf.InverseLerp(0f, maindistance * 0.5f, current_pos));
		roundanswer = Mathf.Round(answer * 100f) / 100f;
		if (!(roundanswer < 0) && !(roundanswer >= 1))
		{
			GA_halfanswer = 0.5f;
		}
		else if (!(roundanswer < 1) && !(roundanswer >= 2))
		{
			GA_halfanswer = 1.5f;
		}
		else if (!(roundanswer < 2) && !(roundanswer >= 3))
		{
			GA_halfanswer = 2.5f;
		}
		else if (!(roundanswer < 3) && !(roundanswer >= 4))
		{
			GA_halfanswer = 3.5f;
		}
		FMODmusicGRAVE.GA_STATUS = GA_halfanswer;
		heart_begin_answer = Mathf.Lerp(10f, 0f, Mathf.InverseLerp(0f, maindistance, current_pos));
		// Within 27.5% of maindistance the heartbeat starts. once4 is never cleared here.
		if (!MASTER_CONTROL.grass_is_green && !(heart_begin_answer <= 7.25f) && !once4)
		{
			FMODsound.begin_heart = true;
			once4 = true;
		}
		// Heart rate is 1 at the grave and falls to 0 at a quarter of maindistance.
		heart_answer = Mathf.Lerp(1f, 0f, Mathf.InverseLerp(0f, maindistance * 0.25f, current_pos));
		FMODsound.heart_rate = heart_answer;
		// The rain goal follows the player's z, so RAINdist ignores depth and measures only x and
		// y separation.
		Vector3 rainGoal = RAINgoalpos.transform.position;
		rainGoal.z = playerpos.transform.position.z;
		RAINgoalpos.transform.position = rainGoal;
		RAINdist = Vector3.Distance(RAINgoalpos.position, playerpos.position);
		RAINdistance = RAINdist;
		// Beyond rangebegin the alpha is 0, inside rangeend it is 0.2, and between them it is
		// linear. Example: ends 15 and 16, distance 15.5 gives mapin 0.5 and alpha 0.5 × (0 − 0.2)
		// + 0.2 = 0.1. At a bound exactly, no branch runs and the previous value stays.
		if (!(RAINdist <= RAINrangebegin))
		{
			RAINposvalue = RAINto2;
		}
		else if (!(RAINdist >= RAINrangebegin) && !(RAINdist <= RAINrangeend))
		{
			RAINmapin = RAINdist - RAINrangeend;
			RAINpol = (RAINmapin - RAINfrom3) / (RAINto3 - RAINfrom3) * (RAINto2 - RAINfrom2) + RAINfrom2;
			RAINposvalue = RAINpol;
		}
		else if (!(RAINdist >= RAINrangeend))
		{
			RAINposvalue = RAINfrom2;
		}
		// Inverts the alpha scale: alpha 0.2 gives strength 1, and 0.1 gives 0.5.
		float rainStrength = Mathf.Lerp(0f, 1f, Mathf.InverseLerp(RAINto2, RAINfrom2, RAINposvalue));
		// raining and raining_end each fire once per transition. Because rain_end_once starts
		// true, no end is sent before rain has begun.
		if (!MASTER_CONTROL.grass_is_green)
		{
			if (!(rainStrength <= 0))
			{
				if (!rain_once)
				{
					FMODsound.raining = true;
					rain_once = true;
					rain_end_once = false;
				}
				FMODsound.rain_strength = rainStrength;
			}
			else if (!(rainStrength > 0))
			{
				if (!rain_end_once)
				{
					FMODsound.raining_end = true;
					rain_end_once = true;
					rain_once = false;
				}
				FMODsound.rain_strength = 0f;
			}
		}
		LIGHTINGdist = Vector3.Distance(LIGHTINGgoalpos.position, playerpos.position);
		LIGHTINGdistance = LIGHTINGdist;
		// Same piecewise mapping from 0 to 1. Example with range 16 to 23 and distance 19.5: mapin
		// 3.5, value 3.5/7 × (0 − 1) + 1 = 0.5.
		if (!(LIGHTINGdist <= LIGHTINGrangebegin))
		{
			LIGHTINGposvalue = LIGHTINGto2;
		}
		else if (!(LIGHTINGdist >= LIGHTINGrangebegin) && !(LIGHTINGdist <= LIGHTINGrangeend))
		{
			LIGHTINGmapin = LIGHTINGdist - LIGHTINGrangeend;
			LIGHTINGpol = (LIGHTINGmapin - LIGHTINGfrom3) / (LIGHTINGto3 - LIGHTINGfrom3) * (LIGHTINGto2 - LIGHTINGfrom2) + LIGHTINGfrom2;
			LIGHTINGposvalue = LIGHTINGpol;
		}
		else if (!(LIGHTINGdist >= LIGHTINGrangeend))
		{
			LIGHTINGposvalue = LIGHTINGfrom2;
		}
		if (!MASTER_CONTROL.grass_is_green)
		{
			renderer.sharedMaterial = rainmaterial;
			Color rainColor = renderer.sharedMaterial.color;
			rainColor.a = RAINposvalue;
			renderer.sharedMaterial.color = rainColor;
			// Value 0.5 gives dark_map 0.8. Value 1, next to the lighting goal, gives the darkest
			// tint, 0.6.
			dark_map = Mathf.Lerp(1f, 0.6f, Mathf.InverseLerp(LIGHTINGto2, LIGHTINGfrom2, LIGHTINGposvalue));
			// West of lighting_pos.x the tint follows distance. East of it the fixed dark_map2
			// applies, which brighten fades to 1. At exactly lighting_pos.x neither loop runs.
			if (!(playerpos.transform.position.x >= lighting_pos.x) && !MASTER_CONTROL.grass_is_green)
			{
				for (int index = 0; index < 35; index++)
				{
					if (index <= 34 && index > 0)
					{
						// The renderer's sharedMaterial is reassigned only as a handle for editing
						// each asset. The renderer is set back to rainmaterial after the tinting.
						renderer.sharedMaterial = darkmaterials[index];
						Color darkColor = renderer.sharedMaterial.color;
						darkColor.r = dark_map;
						darkColor.g = dark_map;
						darkColor.b = dark_map;
						renderer.sharedMaterial.color = darkColor;
					}
					if (index == 0)
					{
						Color playerColor = playerpos.renderer.material.color;
						playerColor.r = dark_map;
						playerColor.g = dark_map;
						playerColor.b = dark_map;
						playerpos.renderer.material.color = playerColor;
					}
				}
			}
			else if (!(playerpos.transform.position.x <= lighting_pos.x))
			{
				for (int index = 0; index < 35; index++)
				{
					if (index <= 34 && index > 0)
					{
						renderer.sharedMaterial = darkmaterials[index];
						Color darkColor = renderer.sharedMaterial.color;
						darkColor.r = dark_map2;
						darkColor.g = dark_map2;
						darkColor.b = dark_map2;
						renderer.sharedMaterial.color = darkColor;
					}
					if (index == 0)
					{
						Color playerColor = playerpos.renderer.material.color;
						playerColor.r = dark_map2;
						playerColor.g = dark_map2;
						playerColor.b = dark_map2;
						playerpos.renderer.material.color = playerColor;
					}
				}
			}
			renderer.sharedMaterial = rainmaterial;
		}
	}

	/// <summary>
	/// After 6.15 seconds GB's object is deactivated and GA's activated, so GB's end and GA's start
	/// are separated by that delay.
	/// </summary>
	public virtual IEnumerator GB_OFF()
	{
		yield return new WaitForSeconds(6.15f);
		GB_script.SetActive(false);
		GA_ON();
	}

	public virtual void GA_ON()
	{
		GA_script.SetActive(true);
	}

	public virtual IEnumerator GA_OFF()
	{
		yield return new WaitForSeconds(6.15f);
		GA_script.SetActive(false);
	}

	/// <summary>
	/// j advances by deltaTime / fadetime, so fadetime 1 takes about one second. Lerp clamps, so an
	/// overshoot on the last frame still leaves dark_map2 at exactly 1.
	/// </summary>
	public virtual IEnumerator LightingFadeIn(float fadetime)
	{
		float j = 0;
		float rate = 1f / fadetime;
		while (j < 1f)
		{
			j += Time.deltaTime * rate;
			dark_map2 = Mathf.Lerp(0.6f, 1f, j);
			yield return null;
		}
	}

	public virtual void Main()
	{
	}
}
