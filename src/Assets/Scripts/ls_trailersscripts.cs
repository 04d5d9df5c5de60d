/*
 * Runs the trailer selection screen. The arrow methods move IDTrail around the Trailer list with
 * wrap-around and call UpdateTrail. UpdateTrail reloads the settings and trailers JSON from
 * PlayerPrefs, activates only the chosen trailer model and fills in the money, name and cargo
 * texts. Update eases the camera along x toward the chosen trailer's dist. ChangeCarTrail swaps
 * this screen's objects for the car screen.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ls_trailersscripts : MonoBehaviour
{
	private JSONObject jsonSettings;
	private JSONObject jsonTrailers;

	public Text txt_money;
	public Text txt_name;
	public Text txt_cargo;
	public Text txt_buybutton;
	public Text txt_backbutton;

	[Serializable]
	public class Trailers
	{
		public  String name;
		public 	GameObject carobj;
		public 	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt cost_score;
		public 	bool only_donate;
		public int dist;
		public  String cargo;
		public enum CargoType{Car, Truck, Trailer}; 
		public Trailers.CargoType TypeCargo;
	}
	public Trailers[] Trailer;

	/// <summary>
	/// Starts at the second entry, so Trailer needs at least two items before Start runs.
	/// </summary>
	private int IDTrail = 1;

	private int window;

	public GameObject TrailCanvas;
	public GameObject Trails;
	public GameObject CarCanvas;
	public GameObject Cars;

	void Start()
	{
		UpdateTrail();
	}

	public void ChangeCarTrail()
	{
		TrailCanvas.SetActive(false);
		Trails.SetActive(false);

		CarCanvas.SetActive(true);
		Cars.SetActive(true);
	}

	void ButtonBack()
	{
		if(window == 0)
		{

		}
	}

	public void arrowleft()
	{
		IDTrail -= 1;
		// Stepping left from index 0 wraps to the last trailer, for example index 3 when there are
		// four trailers.
		if (IDTrail < 0) {
			IDTrail = Trailer.Length-1;
		}
		UpdateTrail();
	}

	public void arrowright()
	{
		IDTrail += 1;
		if (IDTrail > Trailer.Length-1) {
			IDTrail = 0;
		}
		UpdateTrail();
	}




	private void UpdateTrail()
	{
		//GET SETTINGS
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"));
		jsonTrailers = new JSONObject(PlayerPrefs.GetString("Trailers"));

		for (int i = 0; i < Trailer.Length; i++) 
		{
			// Every model is hidden before the chosen one is shown, so exactly one trailer model
			// stays active.
			Trailer[i].carobj.SetActive(false);
		}

		Trailer[IDTrail].carobj.SetActive(true);
		txt_money.text = jsonSettings["settings"]["save"]["money"].ToString().Replace("\"",string.Empty);
		
		// The shown number is one-based, so IDTrail 0 is displayed as №1.
		txt_name.text = string.Empty+Lang.mess["trailer"]+" №"+(IDTrail+1).ToString();

		txt_cargo.text = Trailer[IDTrail].cargo;
	}



	void Update()
	{
		float CamX = Camera.main.transform.localPosition.x;
		// Each frame the camera moves a deltaTime fraction of the remaining distance toward dist,
		// while y and z are pinned to 1.7 and 0.12.
		CamX = Mathf.Lerp(CamX,Trailer[IDTrail].dist, Time.deltaTime);
		Camera.main.transform.localPosition = new Vector3(CamX,1.7f,0.12f);
	}
}
