/*
 * Changes the skybox look and hands out time and progress achievements. Awake restores the sky1
 * material to its first look and clears the stage flags. Before startGame is set, Update counts
 * waiting time toward HESITANT. After that, while a Player exists, it reads the player's fruit
 * count each frame. At 35, 80, 130 and 200 fruits it runs the next stage method once, guarded by
 * its changeN flag, and unlocks a matching achievement. Separately, 30, 60 and 300 seconds of play
 * unlock three more. Every stage method writes shader properties on sky1 through ProcessRGB's
 * shared m_Red, m_Blue and m_Green fields.
 */
using UnityEngine;

public class SkyChanger : MonoBehaviour
{

	public Material sky1;

	public Material sky2;

	public Material sky3;

	public Material sky4;

	public Material sky5;

	/// <summary>
	/// Set once the matching stage has been applied, so each stage method runs at most once per
	/// Awake.
	/// </summary>
	public bool change1;

	public bool change2;

	public bool change3;

	public bool change4;

	/// <summary>
	/// Seconds spent with startGame true and a Player present. This drives the 30, 60 and 300
	/// second achievements.
	/// </summary>
	private float gameTime;

	/// <summary>
	/// Seconds spent before startGame is set, counted only while startGame is false.
	/// </summary>
	private float startTime;

	private float m_Red;

	private float m_Blue;

	private float m_Green;

	/// <summary>
	/// Public and never set by this class. Play-time tracking starts only once something else sets
	/// it to true.
	/// </summary>
	public bool startGame;

	private int fruits;

	void Awake()
	{

		// The stage methods overwrite sky1 in place, so it is put back to the first look here
		// before any stage can apply.
		Reset1();

		change1 = false;

		change2 = false;

		change3 = false;

		change4 = false;

		gameTime = 0;

		startTime = 0;

	}

	// Update is called once per frame
	void Update()
    {

		if (startGame == false)
		{

			startTime += Time.deltaTime;

			if (startTime >= 60f)
			{

				// Each achievement check tests its saved flag first, so frames after the threshold
				// has passed do not unlock it again.
				if (AllAchievements.control.hesitant == false)
				{

					AllAchievements.control.hesitant = true;

					AllAchievements.control.popUp = true;

					AllAchievements.control.AchievementUnlocked("HESITANT");

				}

			}

		}

		if (startGame == true && GameObject.FindWithTag("Player") != null)
		{

			// The stage checks below are separate ifs, not else-if. If fruits jumps from 30 to 90
			// in one frame, Change1To2 and then Change2to3 both run, the sky ends at stage 3, and
			// both achievements unlock.
			fruits = GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().fruits;

			gameTime += Time.deltaTime;

			if (change1 == false)
			{

				if (fruits >= 35)
				{

					Change1To2();

					change1 = true;

					if (AllAchievements.control.scenic == false)
					{

						AllAchievements.control.scenic = true;

						AllAchievements.control.popUp = true;

						AllAchievements.control.AchievementUnlocked("SCENIC");

					}

				}

			}

			if (change2 == false)
			{

				if (fruits >= 80)
				{

					Change2to3();

					change2 = true;

					if (AllAchievements.control.traveler == false)
					{

						AllAchievements.control.traveler = true;

						AllAchievements.control.popUp = true;

						AllAchievements.control.AchievementUnlocked("TRAVELER");

					}

				}

			}

			if (change3 == false)
			{

				if (fruits >= 130)
				{

					Change3To4();

					change3 = true;

					if (AllAchievements.control.longRoad == false)
					{

						AllAchievements.control.longRoad = true;

						AllAchievements.control.popUp = true;

						AllAchievements.control.AchievementUnlocked("LONG ROAD");

					}

				}

			}

			if (change4 == false)
			{

				if (fruits >= 200)
				{

					Change4to5();

					change4 = true;

					if (AllAchievements.control.astronaut == false)
					{

						AllAchievements.control.astronaut = true;

						AllAchievements.control.popUp = true;

						AllAchievements.control.AchievementUnlocked("ASTRONAUT");

					}

				}

			}

			if (gameTime >= 30f)
			{

				if (AllAchievements.control.concentrate == false)
				{

					AllAchievements.control.concentrate = true;

					AllAchievements.control.popUp = true;

					AllAchievements.control.AchievementUnlocked("CONCENTRATE!");

				}

			}

			if (gameTime >= 60f)
			{

				if (AllAchievements.control.keepGoing == false)
				{

					AllAchievements.control.keepGoing = true;

					AllAchievements.control.popUp = true;

					AllAchievements.control.AchievementUnlocked("KEEP GOING!");

				}

			}

			if (gameTime >= 300f)
			{

				if (AllAchievements.control.survivor ==  false)
				{

					AllAchievements.control.survivor = true;

					AllAchievements.control.popUp = true;

					AllAchievements.control.AchievementUnlocked("SURVIVOR");

				}

			}

		}

	}

	/// <summary>
	/// Does not set StarsIntensity or StarsHeightMask. With StarsSize at 0, those keep whatever
	/// values sky1 last held.
	/// </summary>
	void Reset1()
	{

		ProcessRGB(0f, 82f, 255f);

		sky1.SetColor("_SkyColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(0f, 133f, 255f);

		sky1.SetColor("_EquatorColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(75f, 173f, 255f);

		sky1.SetColor("_GroundColor", new Color(m_Red, m_Blue, m_Green));

		sky1.SetFloat("_EquatorHeight", 0.1f);

		sky1.SetFloat("_EquatorSmoothness", 0.01f);

		sky1.SetFloat("_StarsSize", 0f);

		sky1.SetFloat("_SunSize", 1f);

		ProcessRGB(255f, 217f, 169f);

		sky1.SetColor("_SunColor", new Color(m_Red, m_Blue, m_Green));

		sky1.SetFloat("_SunIntensity", 10f);

		sky1.SetFloat("_CloudsHeight", -0.5f);

		ProcessRGB(238f, 238f, 238f);

		sky1.SetColor("_CloudsLightColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(118f, 127f, 232f);

		sky1.SetColor("_CloudsShadowColor", new Color(m_Red, m_Blue, m_Green));

	}

	/// <summary>
	/// Leaves StarsSize untouched, so stage 2 keeps the 0 written by Reset1.
	/// </summary>
	void Change1To2()
	{

		ProcessRGB(26f, 65f, 176f);

		sky1.SetColor("_SkyColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(255f, 144f, 0f);

		sky1.SetColor("_EquatorColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(161f, 185f, 255f);

		sky1.SetColor("_GroundColor", new Color(m_Red, m_Blue, m_Green));

		sky1.SetFloat("_EquatorHeight", 0.35f);

		sky1.SetFloat("_EquatorSmoothness", 0.01f);

		sky1.SetFloat("_SunSize", 0.5f);

		ProcessRGB(255f, 201f, 234f);

		sky1.SetColor("_SunColor", new Color(m_Red, m_Blue, m_Green));

		sky1.SetFloat("_SunIntensity", 1.5f);

		sky1.SetFloat("_CloudsHeight", -0.5f);

		ProcessRGB(219f, 219f, 219f);

		sky1.SetColor("_CloudsLightColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(124f, 106f, 195f);

		sky1.SetColor("_CloudsShadowColor", new Color(m_Red, m_Blue, m_Green));

	}

	void Change2to3()
	{

		ProcessRGB(0f, 31f, 154f);

		sky1.SetColor("_SkyColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(255f, 105f, 170f);

		sky1.SetColor("_EquatorColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(197f, 159f, 211f);

		sky1.SetColor("_GroundColor", new Color(m_Red, m_Blue, m_Green));

		sky1.SetFloat("_EquatorHeight", 0.5f);

		sky1.SetFloat("_EquatorSmoothness", 0.5f);

		sky1.SetFloat("_StarsSize", 0.1f);

		sky1.SetFloat("_StarsIntensity", 3f);

		sky1.SetFloat("_StarsHeightMask", 0.2f);

		sky1.SetFloat("_SunSize", 0.8f);

		ProcessRGB(199f, 172f, 255f);

		sky1.SetColor("_SunColor", new Color(m_Red, m_Blue, m_Green));

		sky1.SetFloat("_SunIntensity", 2f);

		sky1.SetFloat("_CloudsHeight", -0.5f);

		ProcessRGB(242f, 196f, 212f);

		sky1.SetColor("_CloudsLightColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(133f, 79f, 189f);

		sky1.SetColor("_CloudsShadowColor", new Color(m_Red, m_Blue, m_Green));

	}

	void Change3To4()
	{

		ProcessRGB(0f, 22f, 137f);

		sky1.SetColor("_SkyColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(219f, 0f, 94f);

		sky1.SetColor("_EquatorColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(77f, 185f, 238f);

		sky1.SetColor("_GroundColor", new Color(m_Red, m_Blue, m_Green));

		sky1.SetFloat("_EquatorHeight", 1f);

		sky1.SetFloat("_EquatorSmoothness", 0.01f);

		sky1.SetFloat("_StarsSize", 0.3f);

		sky1.SetFloat("_StarsIntensity", 5f);

		sky1.SetFloat("_StarsHeightMask", 0.1f);

		sky1.SetFloat("_SunSize", 0.6f);

		ProcessRGB(0f, 133f, 200f);

		sky1.SetColor("_SunColor", new Color(m_Red, m_Blue, m_Green));

		sky1.SetFloat("_SunIntensity", 2f);

		sky1.SetFloat("_CloudsHeight", -0.5f);

		ProcessRGB(180f, 239f, 248f);

		sky1.SetColor("_CloudsLightColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(0f, 95f, 142f);

		sky1.SetColor("_CloudsShadowColor", new Color(m_Red, m_Blue, m_Green));

	}

	/// <summary>
	/// Sets no sun colour, sun intensity or cloud colours, so those stay as Change3To4 left them.
	/// This is the only stage that raises _CloudsHeight above -0.5.
	/// </summary>
	void Change4to5()
	{

		ProcessRGB(0f, 129f, 141f);

		sky1.SetColor("_SkyColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(0f, 0f, 0f);

		sky1.SetColor("_EquatorColor", new Color(m_Red, m_Blue, m_Green));

		ProcessRGB(118f, 118f, 118f);

		sky1.SetColor("_GroundColor", new Color(m_Red, m_Blue, m_Green));

		sky1.SetFloat("_EquatorHeight", 0.85f);

		sky1.SetFloat("_EquatorSmoothness", 0.473f);

		sky1.SetFloat("_StarsSize", 0.99f);

		sky1.SetFloat("_StarsIntensity", 5f);

		sky1.SetFloat("_StarsHeightMask", 0.2f);

		sky1.SetFloat("_SunSize", 0.1f);

		sky1.SetFloat("_CloudsHeight", 0.5f);

	}

	/// <summary>
	/// Maps 0-255 channel values to 0-1 by dividing 255 by the value and taking the reciprocal. For
	/// example, 51 gives 255/51 = 5, then 1/5 = 0.2, and zero is set to 0 directly. Callers build
	/// new Color(m_Red, m_Blue, m_Green), and Color takes red, green, blue in that order, so the
	/// second argument here ends up in the green channel. For example, ProcessRGB(255, 144, 0)
	/// gives Color(1, 0.565, 0).
	/// </summary>
	void ProcessRGB(float red, float blue, float green)
	{

		//Red
		if (red != 0)
		{

			float old = 255 / red;

			m_Red = 1 / old;

		}
		else
		{

			// Results live in fields, so each call overwrites the previous call's values, and the
			// Color must be built before the next call.
			m_Red = 0;

		}

		//Blue
		if (blue != 0)
		{

			float old = 255 / blue;

			m_Blue = 1 / old;

		}
		else
		{

			m_Blue = 0;

		}

		//Green
		if (green != 0)
		{

			float old = 255 / green;

			m_Green = 1 / old;

		}
		else
		{

			m_Green = 0;

		}

	}

}
