/*
 * Drives a day cycle made of timed phases. FixedUpdate turns the skybox and, every timerday
 * seconds, moves to the next phase, where each phase is one entry of colorset and colorsky. Update
 * then blends the "Directional" light colour and the skybox "_Tint" toward that phase's colours
 * until both match. With timerday 120 and three colours, each phase lasts 120 s and a full day
 * lasts 360 s.
 */
using UnityEngine;

public class ls_daynight : MonoBehaviour {

	bool change;

	float time;
	int period;

	public int timerday = 120;

	Light DLight;

	public Color[] colorset = new Color[3];
	public Color[] colorsky = new Color[3];

	Color skycolor;

	GameObject Dir;
	float rotate;
	float xx,zz;

	int day = 0;

	// Use this for initialization
	void Start () {
		day = 0;
		skycolor = RenderSettings.skybox.GetColor ("_Tint");
		period = 0;
		DLight = GameObject.Find ("Directional").GetComponent<Light> ();
		Dir = GameObject.Find ("Directional");

		xx = Dir.transform.rotation.eulerAngles.x;
		zz = Dir.transform.rotation.eulerAngles.z;

		DLight.color = colorset [0];
		RenderSettings.skybox.SetColor ("_Tint",colorsky[0]);		
	}
	
	void FixedUpdate () 
	{

		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so rotate and time grow at
		// the rate of game time.
		rotate += Time.deltaTime;
		time += Time.deltaTime;
		RenderSettings.skybox.SetFloat ("_Rotation", rotate);

		if (time > timerday) {
			time = 0;
			period++;
			// Wrapping past the last colour ends one day; the achievement unlock is called at the
			// fifth wrap and at each wrap after it.
			if (period > colorset.Length-1) {
				period = 0;
				day++;
				if(day>=5)
				{
					Achievements.Unlock("ACHIEVEMENT_ID_DAYS");
				}
			}
			change = true;
		}
	}


	void Update()
	{
		if (change) {
			if (period != colorset.Length) {
				// Each frame this moves a deltaTime fraction of the remaining distance, so the
				// colour approaches its target gradually rather than at a fixed speed.
				DLight.color = Color.Lerp (DLight.color, colorset [period], Time.deltaTime);
				skycolor = Color.Lerp (RenderSettings.skybox.GetColor ("_Tint"), colorsky [period], Time.deltaTime);
				RenderSettings.skybox.SetColor ("_Tint", skycolor);

				// Unity compares colours approximately, which lets the gradual blend eventually
				// satisfy this check and stop.
				if (DLight.color == colorset [period] && RenderSettings.skybox.GetColor ("_Tint") == colorsky [period]) {
					change = false;
				}
			} else {
				DLight.color = Color.Lerp (DLight.color, colorset [0], Time.deltaTime);
				skycolor = Color.Lerp (RenderSettings.skybox.GetColor ("_Tint"), colorsky [0], Time.deltaTime);
				RenderSettings.skybox.SetColor ("_Tint", skycolor);
				
				if (DLight.color == colorset [0] && RenderSettings.skybox.GetColor ("_Tint") == colorsky [0]) {
					change = false;
				}
			}
		}
	}
}
