/*
 * Runs the garage screen, where the player browses car models, buys them with in-game money or
 * through the Donate component, and buys or equips upgrades: body tuning, wheels, ride height,
 * power, rope and horn. Progress lives in PlayerPrefs: the JSON strings "Cars", "Settings" and
 * "CarsPay", plus the digit strings "ls_whsbuy" and "ls_beepbuy" (20 characters per car) and
 * "ls_bodybuy" (one character per car). The integer sys_window is the screen state, and ButtonBuy,
 * ButtonBack, BuyCash, BuyDonate and the arrows each branch on it. UpdateCar reloads the JSON and
 * re-derives the car_* working values, update_wheels and update_body rebuild the model and the
 * buttons, and UpdateCash refreshes the money and progress bars and saves Settings.
 */
using UnityEngine;
using UnityEngine.UI;
using Random=UnityEngine.Random;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

/// <summary>
/// Each child of this transform is one car model; Select is the index of the child that is shown,
/// and every other child is deactivated.
/// </summary>
public class ls_mainscriptgarage : MonoBehaviour {
	/// <summary>
	/// When true, UpdateCar logs the selected car's index and upgrade values as a warning.
	/// </summary>
	public bool showerror = false;
	/// <summary>
	/// Set when a Donate purchase starts; Update waits for Donate.end_operation and then reloads
	/// the car once.
	/// </summary>
	bool operation = false;
	/// <summary>
	/// Stays true after the first interstitial, so Admob shows at most one per instance of this
	/// script.
	/// </summary>
	bool AdShow = false;


	[System.Serializable]
	public class Car {
		public string name;
		public GameObject carobj;
		/// <summary>
		/// Base price. Upgrade prices start from cost_score/100 in integer division, so a cost of
		/// 12345 gives a step of 123.
		/// </summary>
		public ObscuredInt cost_score;
		public bool only_donate;	
		public int dist;
		public int bodybuy;
		/// <summary>
		/// Allows the last wheel slot. For cars without it, the arrows and the wheel bar stop one
		/// slot earlier.
		/// </summary>
		public bool track;
		/// <summary>
		/// When wheel slot 0 is selected, the stock wheels come from TruckWH01/TruckWH02 instead of
		/// WheelS[0]. Buying such a car also unlocks ACHIEVEMENT_ID_4.
		/// </summary>
		public bool Truck;
		/// <summary>
		/// Copied into txt_cargo by UpdateCar.
		/// </summary>
		public string cargo;
		/// <summary>
		/// When set, only the tuning child matching the level is shown, instead of every child up
		/// to that level.
		/// </summary>
		public bool TunRev;
		/// <summary>
		/// Disables the "but_2" menu button. Together with track, it forces car_wheel to 19 in
		/// UpdateCar.
		/// </summary>
		public bool tracktor;
		/// <summary>
		/// Disables the "but_5" menu button in the upgrade menu.
		/// </summary>
		public bool ropeoff;

		/// <summary>
		/// Ownership flags per wheel slot, decoded from ls_whsbuy in Start.
		/// </summary>
		public bool[] wheelsbuy = new bool[20];

		/// <summary>
		/// Objects that are hidden when wheel slot 19 is selected on a car that has WH_GUS and
		/// track children.
		/// </summary>
		public GameObject[] track_render = new GameObject[1];
		/// <summary>
		/// When false, a truck's rear mounts also get TruckWH01 instead of TruckWH02.
		/// </summary>
		public bool DoubleWheel = true;
		/// <summary>
		/// For the car at index 16, update_body sets this material's texture to texture2 at tuning
		/// level 5 and to texture1 at any other level.
		/// </summary>
		public Material matchange;
		public Texture texture1;
		public Texture texture2;
	}
	
	public Car[] CarS;
	
	[System.Serializable]
	public class Wheels {
		public GameObject whobj;
		public ObscuredInt cost_score;
		public bool only_donate;
		public float height;
	}	

	public Wheels[] WheelS;


	/// <summary>
	/// True when the selected car is owned according to either Cars or CarsPay. ButtonBuy uses it
	/// to choose between the purchase panel and the upgrade menu.
	/// </summary>
	bool buycar = false;

	/// <summary>
	/// Index of the shown child. The arrows in state 0 wrap it around the range from 0 to
	/// CarS.Length-1.
	/// </summary>
	public int Select;
	/// <summary>
	/// Last upgrade price computed by update_body for display.
	/// </summary>
	ObscuredInt costtun = 0;
	/// <summary>
	/// Running total of money spent. It starts as global_money minus money, grows with each cash
	/// purchase, and unlocks ACHIEVEMENT_ID_7 once it passes 500000.
	/// </summary>
	public ObscuredInt Summa = 0;


	/// <summary>
	/// Parsed "Cars" save. UpdateCar reloads it from PlayerPrefs, which discards any edits that
	/// were not written back first.
	/// </summary>
	JSONObject jsonCars;
	/// <summary>
	/// Parsed "CarsPay" save. It is read only in Start and is used only for the ownership check.
	/// </summary>
	JSONObject jsonCarsPay;
	JSONObject jsonSettings;
	/// <summary>
	/// Working copies of the selected car's upgrades. The arrows change them for preview, the buy
	/// paths persist them, and UpdateCar resets them from JSON.
	/// </summary>
	ObscuredInt car_wheel;
	ObscuredInt car_tuning;
	ObscuredFloat car_height;
	ObscuredInt car_power;
	ObscuredInt car_rope;
	ObscuredInt car_beep;
	
	ObscuredInt car_wheeld;
	ObscuredInt car_tuningd;
	ObscuredBool car_buyd;
	string car_color;
	string old_car_color;

	/// <summary>
	/// Index into CarS for the shown car. It is found by matching the Select child to carobj, so
	/// child order and CarS order may differ.
	/// </summary>
	public static int IDcar = 0;
	/// <summary>
	/// Records the Select value used by the last UpdateCar.
	/// </summary>
	int sys_id_last = 0;
	/// <summary>
	/// Screen state: 0 car list, 100 car purchase panel, 101 upgrade menu, 51–57 upgrade screens
	/// set by Upgrade, 102/103/111 confirmation for body tuning/wheels/horn, and 566 the step after
	/// the colour save.
	/// </summary>
	int sys_window = 0;




	//ui
	public Text ui_textbuycar;
	public Transform ui_buy_donate_cash;
	public Transform ui_arrow;
	public Transform ui_buy_button;
	public Transform ui_testdrive;
	public Transform ui_main;
	public Transform ui_updatebut;


	public Text ui_textcostcar;
	public Text ui_textcash;
	public Transform ui_arrow_left;
	public Transform ui_arrow_right;
	public Transform ui_cost_back;
	public Transform ui_lock;
	public Transform ui_cost_set;
	public Transform ui_Colorpicker;
	public Image tun_body;
	public Image tun_wheels;
	public Image tun_height;
	public Image tun_engine;
	public Image tun_rope;
	public Image tun_break;
	/// <summary>
	/// Price multiplier: 0.8 when the "premium_7day" key exists, otherwise 1.
	/// </summary>
	ObscuredFloat CostP = 1;

	public Text txt_cargo;
	public Text txt_carname;


	/// <summary>
	/// Stock truck wheel prefabs: TruckWH01 goes on the first two mounts, TruckWH02 on the rear
	/// mounts of DoubleWheel cars.
	/// </summary>
	public GameObject TruckWH01;
	public GameObject TruckWH02;
	int whcount = 0;

	//gloabals
	AudioSource sound_next;
	/// <summary>
	/// Looked up by object name in Start; "s_apply" plays on successful changes and "s_beep" plays
	/// horn clips.
	/// </summary>
	AudioSource sound_apply;
	AudioSource sound_beep;
	/// <summary>
	/// Horn clips indexed by car_beep. BeepPlay disables the right arrow at the last clip.
	/// </summary>
	public AudioClip[] beep = new AudioClip[7];

	//ColorChange
	public static bool ColorCheck = false;

	//Caster
	public GameObject camcenter;

	/// <summary>
	/// Trail and car views that ChangeCarTrail switches between.
	/// </summary>
	public GameObject TrailCanvas;
	public GameObject Trails;
	public GameObject CarCanvas;
	public GameObject Cars;
	/// <summary>
	/// Prefab with a LineRenderer that is drawn between each pair of wheel mounts. The copies are
	/// parented under mosts.
	/// </summary>
	public GameObject Most;
	GameObject mosts;

	/// <summary>
	/// The order matters: the wheel-string migration runs first, then the JSON loads, the string
	/// padding, CostP, UpdateCar, and finally the decoding of wheel ownership.
	/// </summary>
	void Start () {
		mosts = GameObject.Find("mosts");

		// One-time migration guarded by "ls_temp_01". It rewrites ls_whsbuy with every 20th
		// character set to "0": at i=19, (19+1)%20==0, so slot 19 of each car's block becomes not
		// owned.
		if (!PlayerPrefs.HasKey ("ls_temp_01")) 
		{
			string temp=string.Empty;
			string temp2=string.Empty;
			string bought=PlayerPrefs.GetString("ls_whsbuy");
			for(int i=0; i<bought.Length; i++)
			{
				if((i+1)%20==0)
				{
					temp="0";
				}else
				{
					temp=bought.Substring(i,1);
				}
				temp2=temp2+temp;
			}	
		
			// Sets the flag after saving, so the migration never runs again on this device.
			PlayerPrefs.SetString("ls_whsbuy",temp2);
			PlayerPrefs.SetInt("ls_temp_01",1);
		}

		///////////////////////////////////////
			
		sound_next = GameObject.Find ("s_next").GetComponent<AudioSource> ();
		sound_apply = GameObject.Find ("s_apply").GetComponent<AudioSource> ();
		sound_beep = GameObject.Find ("s_beep").GetComponent<AudioSource> ();
		
		//Donate
		Donate.end_operation = true;
		
		//JSON
		jsonCars = new JSONObject(PlayerPrefs.GetString("Cars"), -2, false, false);
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false); 
		jsonCarsPay = new JSONObject(PlayerPrefs.GetString("CarsPay"), -2, false, false); 
		// Both values are stored as quoted strings, so the quotes are stripped before int.Parse; a
		// non-numeric value throws here.
		Summa=  int.Parse (jsonSettings["settings"]["save"]["global_money"].ToString ().Replace ("\"", string.Empty))-int.Parse (jsonSettings["settings"]["save"]["money"].ToString ().Replace ("\"", string.Empty));
	
		// Pads the wheel string to 20 characters per car. Each new block starts with "1", so slot
		// 0 is owned by default. With 3 cars and 40 characters, one block is appended to reach 60.
		while(PlayerPrefs.GetString("ls_whsbuy").Length<CarS.Length*20){
		PlayerPrefs.SetString("ls_whsbuy",PlayerPrefs.GetString("ls_whsbuy")+"10000000000000000000");
		}		
		// Horn string with the same layout and default: horn 0 is owned.
		while(PlayerPrefs.GetString("ls_beepbuy").Length<CarS.Length*20){
			PlayerPrefs.SetString("ls_beepbuy",PlayerPrefs.GetString("ls_beepbuy")+"10000000000000000000");
		}		
		
		// One digit per car holding the highest body tuning level already paid for, which defaults
		// to 0.
		while(PlayerPrefs.GetString("ls_bodybuy").Length<CarS.Length){
			PlayerPrefs.SetString("ls_bodybuy",PlayerPrefs.GetString("ls_bodybuy")+"0");
		}

		
		if(PlayerPrefs.HasKey("premium_7day")){
		CostP = 0.8f;
		}else{
		CostP = 1;
		}

		//VARIABLE
		sys_id_last = 0;

		//CAR
		UpdateCar ();

		string whsbuy=PlayerPrefs.GetString("ls_whsbuy");
		for (int i=0; i<CarS.Length; i++) {
			for(int a=0; a<20; a++)
			{
				// Any character other than "0" counts as owned.
				if(whsbuy.Substring(i*20+a,1)=="0"){
					CarS[i].wheelsbuy[a]=false;
				}else{
					CarS[i].wheelsbuy[a]=true;
				}


			}

		}



		//cash
		UpdateCash ();
	
		//LOCK TEXT

		ui_buy_donate_cash.gameObject.SetActive(true);
		GameObject.Find("Text1").GetComponent<Text>().text = Lang.mess ["ls_cost"]+"";
		GameObject.Find("Text2").GetComponent<Text>().text = Lang.mess ["ls_donate"]+"";
		ui_buy_donate_cash.gameObject.SetActive(false);

	}

	/// <summary>
	/// Removes the wheel-bridge lines and swaps the car canvas and models for the trail ones.
	/// </summary>
	public void ChangeCarTrail(){
	
		for(int i=0;i<mosts.transform.childCount;i++){
		Destroy(mosts.transform.GetChild(i).gameObject);
		}
		
		TrailCanvas.SetActive(true);
		Trails.SetActive(true);
		CarCanvas.SetActive(false);
		Cars.SetActive(false);
		
		}
	
	/// <summary>
	/// The branches are separate ifs. Every state a branch moves to is either tested earlier in the
	/// method or not tested at all, so each press runs only one branch.
	/// </summary>
	public void ButtonBuy () {
		// Car not owned: opens the purchase panel (state 100) and shows the price scaled by CostP,
		// e.g. 10000*0.8 = 8000.
		if (sys_window == 0 && !buycar) {
			sys_window = 100;
			ui_buy_donate_cash.gameObject.SetActive(false);
			ui_arrow.gameObject.SetActive(false);
			ui_buy_button.gameObject.SetActive(false);
			ui_testdrive.gameObject.SetActive(false);

			ui_textcostcar.text = (CarS [IDcar].cost_score*CostP).ToString ();
			ui_buy_donate_cash.gameObject.SetActive(true);
			sound_next.Play ();

			GameObject.Find("TextCost").GetComponent<Text>().text = ""+Lang.mess[jsonCars["cars"][IDcar]["lang_name"].ToString().Replace("\"", string.Empty)];
			GameObject.Find("TextDon").GetComponent<Text>().text = ""+Lang.mess[jsonCars["cars"][IDcar]["lang_name"].ToString().Replace("\"", string.Empty)];
		}

		// Car owned: opens the upgrade menu (state 101).
		if(sys_window==0 && buycar){
			
			sound_next.Play ();
			sys_window = 101;
			ui_buy_donate_cash.gameObject.SetActive(false);
			ui_arrow.gameObject.SetActive(false);
			ui_buy_button.gameObject.SetActive(false);
			ui_testdrive.gameObject.SetActive(false);
			ui_updatebut.gameObject.SetActive(true);
			ui_textcostcar.text = (CarS [IDcar].cost_score*CostP).ToString ();
			
			// Tractors cannot open the wheel screen, and ropeoff cars cannot open the rope screen.
			if(CarS[IDcar].tracktor){
				GameObject.Find("but_2").GetComponent<Button>().interactable=false;
			}else{
				GameObject.Find("but_2").GetComponent<Button>().interactable=true;
			}

			if(CarS[IDcar].ropeoff){
				GameObject.Find("but_5").GetComponent<Button>().interactable=false;
			}else{
				GameObject.Find("but_5").GetComponent<Button>().interactable=true;
			}

			ui_cost_back.gameObject.SetActive(false);
		}
		// Body tuning. The paid level comes from ls_bodybuy, and each unpaid level i costs
		// (cost/100)*(13+(i+1)*5)*CostP. With cost 20000, paid level 1 and selection 3, the price
		// is 200*23 + 200*28 = 10200.
		if (sys_window == 51) {
			ObscuredInt count=int.Parse(PlayerPrefs.GetString("ls_bodybuy").Substring(IDcar,1));
			ObscuredInt tempcost=0;
			for(int i=count; i<car_tuning; i++)
			{
				tempcost=tempcost+(int)((CarS[IDcar].cost_score/100)*(13+((i+1)*5))*CostP);
			}
			// A level above the paid one opens confirmation 102. A level at or below it is applied
			// for free by saving it and reloading.
			if (count < car_tuning) {
				sys_window = 102;
				ui_buy_donate_cash.gameObject.SetActive(false);
				ui_arrow.gameObject.SetActive(false);
				ui_buy_button.gameObject.SetActive(false);
				ui_testdrive.gameObject.SetActive(false);
				ui_textcostcar.text = tempcost.ToString ();
				ui_buy_donate_cash.gameObject.SetActive(true);

				GameObject.Find ("TextCost").GetComponent<Text> ().text = "" + Lang.mess ["ls_body"];
				GameObject.Find ("TextDon").GetComponent<Text> ().text = "" + Lang.mess ["ls_allbody"];
			} else {
				sound_apply.Play ();
				jsonCars["cars"][IDcar.ToString()].SetField ("tuning", car_tuning.ToString ());
				PlayerPrefs.SetString ("Cars", jsonCars.Print (false));
				PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 
				UpdateCar ();
				UpdateCash ();
			}
		}

		// Wheels. Only slot car_wheel of the car's 20-character block is examined.
		if (sys_window == 52) {
			string bought=PlayerPrefs.GetString("ls_whsbuy").Substring(IDcar*20,20);
			for(int i=0; i<bought.Length; i++)
			{		
				if(car_wheel==i){
					ObscuredInt a=int.Parse(bought.Substring(i,1));
					ObscuredInt tempcost=0;
					// A slot costs (cost/100)*(slot*8+20)*CostP, and slot 19 costs
					// (cost/100)*650*CostP. With cost 20000, slot 3 costs 200*44 = 8800 and slot
					// 19 costs 130000.
					if(car_wheel!=19){
					tempcost=(int)((CarS[IDcar].cost_score/100)*(((int)car_wheel*8)+20)*CostP);
					}else{
					tempcost=(int)((CarS[IDcar].cost_score/100)*10*CostP*65);
					}
					
					// An unowned slot opens confirmation 103. An owned slot is equipped at once
					// without charge.
					if(a==0){		
						sys_window = 103;
						ui_buy_donate_cash.gameObject.SetActive(false);
						ui_arrow.gameObject.SetActive(false);
						ui_buy_button.gameObject.SetActive(false);
						ui_testdrive.gameObject.SetActive(false);
						ui_textcostcar.text = tempcost.ToString ();
						ui_buy_donate_cash.gameObject.SetActive(true);

						GameObject.Find("TextCost").GetComponent<Text>().text = ""+Lang.mess["ls_wheel"];
						if(car_wheel!=19){
							GameObject.Find("TextDon").GetComponent<Text>().text = ""+Lang.mess["ls_allwheel"];
						}else{
							GameObject.Find("TextDon").GetComponent<Text>().text = ""+Lang.mess["ls_wheel"];
						}


					}else{
						sound_apply.Play ();
						jsonCars["cars"][IDcar.ToString()].SetField ("wheel", car_wheel.ToString ());
						PlayerPrefs.SetString ("Cars", jsonCars.Print (false));
						PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 
						UpdateCar();
						UpdateCash();
					
						}
				}
			}
		}

		// Height is paid immediately with no confirmation screen. The price is |selected −
		// saved|*18*(cost/100)*CostP, so moving from 0 to −3 with cost 20000 costs 3*18*200 =
		// 10800.
		if (sys_window == 53) {
			ObscuredInt beheight=int.Parse(jsonCars["cars"][IDcar]["height"].ToString().Replace("\"", string.Empty));
			ObscuredInt money=int.Parse(jsonSettings["settings"]["save"]["money"].ToString().Replace("\"", string.Empty));
			ObscuredInt tempcost=0; //cost transaction
			
			tempcost=(int)(Mathf.Abs((float) car_height-beheight)*18*((int)CarS[IDcar].cost_score/100)*CostP);
			
			// When money is short, only a dialog is shown and nothing is saved.
			if((int)money>=(int)tempcost){
				Admob();
				Summa=Summa+tempcost;
				sound_apply.Play();
				jsonSettings["settings"]["save"].SetField("money",((int)money-(int)tempcost).ToString());
				jsonCars["cars"][IDcar.ToString()].SetField("height",car_height.ToString());
				PlayerPrefs.SetString ("Cars", jsonCars.Print (false));
				PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 

				UpdateCar();
				UpdateCash ();
			}else{
				AndroidMessage.Create(""+Lang.mess["attention"], ""+Lang.mess["none_money"]);
			}
		}

		
		// Power raises the level by one for (cost/100)*(35+5*power+1)*CostP. At power 2 with cost
		// 20000 that is 200*46 = 9200.
		if (sys_window == 54) {
			ObscuredInt money = int.Parse(jsonSettings["settings"]["save"]["money"].ToString().Replace("\"", string.Empty));
			if((int)money >= (int)((int)CarS[IDcar].cost_score/100*(35+((5*(int)car_power)+1))*CostP)){
				Admob();
								Summa=Summa+(int)((int)CarS[IDcar].cost_score/100*(35+((5*(int)car_power)+1))*CostP);
							sound_apply.Play();
							jsonSettings["settings"]["save"].SetField("money",((int)money-(int)((int)CarS[IDcar].cost_score/100*(35+((5*(int)car_power)+1))*CostP)).ToString());
							jsonCars["cars"][IDcar.ToString()].SetField("power",((int)car_power+1).ToString());
				PlayerPrefs.SetString ("Cars", jsonCars.Print (false));
				PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 

						// Once the new level reaches 5, the buy button is disabled and the price
						// is hidden.
						if(((int)car_power+1)==5){

		ui_buy_button.GetComponent<Button>().interactable=false;
		ui_cost_back.gameObject.SetActive(false);
		ui_textbuycar.gameObject.SetActive(false);
							
						}				
				
								UpdateCar ();
								UpdateCash ();

				}else{
				AndroidMessage.Create(""+Lang.mess["attention"], ""+Lang.mess["none_money"]);
				}
		}
		
		// Rope follows the same one-step pattern with the base 12. From rope 0 with cost 20000 the
		// price is 200*13 = 2600.
		if (sys_window == 55) {
			ObscuredInt money = int.Parse(jsonSettings["settings"]["save"]["money"].ToString().Replace("\"", string.Empty));

			if((int)money >= (int)((int)CarS[IDcar].cost_score/100*(12+((5*(int)car_rope)+1))*CostP)){
				Admob();
				Summa=Summa+(int)((int)CarS[IDcar].cost_score/100*(12+((5*(int)car_rope)+1))*CostP);
							sound_apply.Play();
							jsonSettings["settings"]["save"].SetField("money",((int)money-(int)((int)CarS[IDcar].cost_score/100*(12+((5*(int)car_rope)+1))*CostP)).ToString());
							jsonCars["cars"][IDcar.ToString()].SetField("rope",((int)car_rope+1).ToString());
				PlayerPrefs.SetString ("Cars", jsonCars.Print (false));
				PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 



						if(((int)car_rope+1)==5){

								 ui_buy_button.GetComponent<Button>().interactable=false;																	
								ui_cost_back.gameObject.SetActive(false);
								ui_textbuycar.gameObject.SetActive(false);										
						}
								UpdateCar ();
								UpdateCash ();
		
				}else{
				AndroidMessage.Create(""+Lang.mess["attention"], ""+Lang.mess["none_money"]);
				}
		}

		// Colour screen: saves Cars and moves to 566, so that the ButtonBack call below returns to
		// the upgrade menu without a second save.
		if (sys_window == 56) {
 				PlayerPrefs.SetString("Cars",jsonCars.Print(false));
			 sys_window = 566;
			 UpdateCar ();
						ButtonBack();
		}

		// Horn uses the same ownership check as wheels, with the price
		// (cost/100)*(beep*8+20)*CostP and no special slot. An unowned horn opens confirmation
		// 111.
		if (sys_window == 57) {
			string bought=PlayerPrefs.GetString("ls_beepbuy").Substring(IDcar*20,20);
			for(int i=0; i<bought.Length; i++)
			{		
				if(car_beep==i){
					ObscuredInt a=int.Parse(bought.Substring(i,1));
					ObscuredInt tempcost=0;
				
						tempcost=(int)((CarS[IDcar].cost_score/100)*(((int)car_beep*8)+20)*CostP);
				
				
					if(a==0){		
						sys_window = 111;
						ui_buy_donate_cash.gameObject.SetActive(false);
						ui_arrow.gameObject.SetActive(false);
						ui_buy_button.gameObject.SetActive(false);
						ui_testdrive.gameObject.SetActive(false);
						ui_textcostcar.text = tempcost.ToString ();
						ui_buy_donate_cash.gameObject.SetActive(true);
						
						GameObject.Find("TextCost").GetComponent<Text>().text = ""+Lang.mess["ls_beep"];
				
							GameObject.Find("TextDon").GetComponent<Text>().text = ""+Lang.mess["ls_allbeep"];
					
						
						
					}else{
						sound_apply.Play ();
						jsonCars["cars"][IDcar.ToString()].SetField ("beep", car_beep.ToString ());
						PlayerPrefs.SetString ("Cars", jsonCars.Print (false));
						PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 
						UpdateCar();
						UpdateCash();
						BeepPlay();
						
					}
				}
			}
		}	
	}
	
	/// <summary>
	/// Updates the button for the horn slot car_beep according to its ownership character, then
	/// plays the clip and sets the arrow limits.
	/// </summary>
	public void BeepPlay(){
			string txt=string.Empty;

			string bought=PlayerPrefs.GetString("ls_beepbuy").Substring(IDcar*20,20);
			ObscuredInt a=int.Parse(bought.Substring(car_beep,1));

			// Owned horn: the price is hidden, and the button is disabled if this horn is the
			// saved one, otherwise it offers to equip it.
			if(a==1)
			{
					ui_cost_back.gameObject.SetActive(false);
					ui_textbuycar.gameObject.SetActive(false);

				if(car_beep==int.Parse(jsonCars["cars"][IDcar]["beep"].ToString().Replace("\"", string.Empty))){
					ui_buy_button.GetComponent<Button>().interactable=false;					
					txt=""+Lang.mess["ls_be_set"];
					ui_buy_button.FindChild("Text").GetComponent<Text>().text = txt;
					// Font size shrinks with text length: 10 characters give 500/10 = 50.
					ObscuredInt fontsize=500/txt.Length;
					ui_buy_button.FindChild("Text").GetComponent<Text>().fontSize = fontsize;
				}else{
					txt=""+Lang.mess["ls_set"];
					ui_buy_button.FindChild("Text").GetComponent<Text>().text = txt;
					ui_buy_button.GetComponent<Button>().interactable=true;
					ObscuredInt fontsize=500/txt.Length;
					ui_buy_button.FindChild("Text").GetComponent<Text>().fontSize = fontsize;
				}
			
			}else{
			ObscuredInt tempcost=0;
				
			tempcost=(int)((CarS[IDcar].cost_score/100)*(((int)car_beep*8)+20)*CostP);
			
							ui_cost_back.gameObject.SetActive(true);
							ui_textbuycar.text=tempcost.ToString();
							ui_textbuycar.gameObject.SetActive(true);
						
			txt=""+Lang.mess["ls_buy"];
			ui_buy_button.FindChild("Text").GetComponent<Text>().text = txt;
			ui_buy_button.GetComponent<Button>().interactable=true;
			ObscuredInt fontsize=500/txt.Length;
			ui_buy_button.FindChild("Text").GetComponent<Text>().fontSize = fontsize;
			
			}
			
				// The clip plays whether or not the horn is owned, as a preview.
				sound_beep.clip=beep[car_beep];
				sound_beep.Play();
		
		if(car_beep!=0){
			ui_arrow_left.GetComponent<Button>().interactable=true;
		}else{
			ui_arrow_left.GetComponent<Button>().interactable=false;
		}
		
		if(car_beep != beep.Length-1){
			ui_arrow_right.GetComponent<Button>().interactable=true;
		}else{
			ui_arrow_right.GetComponent<Button>().interactable=false;
		}		
	}
	
	/// <summary>
	/// Each state returns to its parent. A state set inside a branch is always tested earlier in
	/// the method, so only one branch runs per call.
	/// </summary>
	public void ButtonBack () {
		sound_next.Play ();

		// From the car list, stores "MainMenu" under "loadlevel" and loads the "LoadLevel" scene.
		if (sys_window == 0) {
			PlayerPrefs.SetString ("loadlevel", "MainMenu");
			Application.LoadLevel ("LoadLevel");
		}

		if (sys_window == 100) {
			sys_window = 0;
			ui_buy_donate_cash.gameObject.SetActive(true);
			ui_arrow.gameObject.SetActive(true);
			ui_buy_button.gameObject.SetActive(true);
			ui_testdrive.gameObject.SetActive(true);

			// Restores the unscaled cost, without CostP.
			ui_textcostcar.text = CarS [IDcar].cost_score.ToString ();
			ui_buy_donate_cash.gameObject.SetActive(false);
			ui_updatebut.gameObject.SetActive(false);
		}

		if (sys_window == 101) {
			sys_window = 0;


			ui_buy_donate_cash.gameObject.SetActive(true);
			ui_arrow.gameObject.SetActive(true);
			ui_buy_button.gameObject.SetActive(true);
			ui_testdrive.gameObject.SetActive(true);
			ui_updatebut.gameObject.SetActive(false);
			ui_buy_donate_cash.gameObject.SetActive(false);
			ui_textcostcar.text = CarS [IDcar].cost_score.ToString ();

		}

		// Leaving any upgrade screen goes to state 100 and reloads the car, so any unpaid preview
		// reverts to the saved values.
		if (sys_window == 51 || sys_window == 52 || sys_window == 53 || sys_window == 54 || sys_window == 55 || sys_window == 57 ) {
				ui_cost_back.gameObject.SetActive(false);	
				ui_lock.gameObject.SetActive(true);
				ui_updatebut.gameObject.SetActive(true);
				ui_arrow.gameObject.SetActive(false);
				ui_buy_button.gameObject.SetActive(false);
				ui_testdrive.gameObject.SetActive(false);
				ui_buy_button.GetComponent<Button>().interactable=true;
				sys_window = 100;
				UpdateCar ();
				update_wheels();
		}
		// Cancelling a confirmation returns to its upgrade screen and keeps the previewed
		// selection, because UpdateCar is not called: 102 returns to 51, 103 to 52, and 111 to 57.
		if (sys_window == 102) {
				ui_cost_back.gameObject.SetActive(true);	
				ui_lock.gameObject.SetActive(true);
				ui_updatebut.gameObject.SetActive(false);
				ui_arrow.gameObject.SetActive(true);
				ui_buy_button.gameObject.SetActive(true);
				ui_testdrive.gameObject.SetActive(true);
				ui_buy_donate_cash.gameObject.SetActive(false);
				ui_buy_button.GetComponent<Button>().interactable=true;
				sys_window = 51;
		}
		if (sys_window == 103) {
				ui_cost_back.gameObject.SetActive(true);	
				ui_lock.gameObject.SetActive(true);
				ui_updatebut.gameObject.SetActive(false);
				ui_arrow.gameObject.SetActive(true);
				ui_buy_button.gameObject.SetActive(true);
				ui_testdrive.gameObject.SetActive(true);
				ui_buy_donate_cash.gameObject.SetActive(false);
				ui_buy_button.GetComponent<Button>().interactable=true;
				sys_window = 52;
		}
		if (sys_window == 111) {
				ui_cost_back.gameObject.SetActive(true);	
				ui_lock.gameObject.SetActive(true);
				ui_updatebut.gameObject.SetActive(false);
				ui_arrow.gameObject.SetActive(true);
				ui_buy_button.gameObject.SetActive(true);
				ui_testdrive.gameObject.SetActive(true);
				ui_buy_donate_cash.gameObject.SetActive(false);
				ui_buy_button.GetComponent<Button>().interactable=true;
				sys_window = 57;
		}
		// State 70 returns to 102 and reloads the car and wheels.
		if (sys_window == 70) {
				ui_cost_back.gameObject.SetActive(false);	
				ui_lock.gameObject.SetActive(true);
				ui_updatebut.gameObject.SetActive(true);
				ui_arrow.gameObject.SetActive(false);
				ui_buy_button.gameObject.SetActive(false);
				ui_testdrive.gameObject.SetActive(false);
				ui_buy_donate_cash.gameObject.SetActive(false);
				ui_buy_button.GetComponent<Button>().interactable=true;
				sys_window = 102;
				UpdateCar ();
			update_wheels();
		}

		// Writes jsonCars before UpdateCar re-reads "Cars". Without the write, the reload would
		// replace the in-memory object with the stored copy.
		if (sys_window == 56) {

						ui_buy_donate_cash.gameObject.SetActive(false);
						ui_arrow.gameObject.SetActive(false);
						ui_buy_button.gameObject.SetActive(false);
						ui_testdrive.gameObject.SetActive(false);
						ui_updatebut.gameObject.SetActive(true);
						ui_textcostcar.text = ((int)CarS [IDcar].cost_score*CostP).ToString ();
						
						sys_window = 101;
						
						ui_cost_back.gameObject.SetActive(false);	
						ui_Colorpicker.gameObject.SetActive(false);
			PlayerPrefs.SetString("Cars",jsonCars.Print(false));
						UpdateCar(); 
			

			
				 }

		// The same return to the upgrade menu as state 56, but without saving, because ButtonBuy
		// already saved before moving here.
		if (sys_window == 566) {

						ui_buy_donate_cash.gameObject.SetActive(false);
						ui_arrow.gameObject.SetActive(false);
						ui_buy_button.gameObject.SetActive(false);
						ui_testdrive.gameObject.SetActive(false);
						ui_updatebut.gameObject.SetActive(true);
						ui_textcostcar.text = ((int)CarS [IDcar].cost_score*CostP).ToString ();
						
						sys_window = 101;
						
						ui_cost_back.gameObject.SetActive(false);	
						ui_Colorpicker.gameObject.SetActive(false);
			
			
			
			
				 }
	}


	/// <summary>
	/// Reloads Cars and Settings (but not CarsPay). It then scans the children for achievements,
	/// resolves IDcar, shows only the selected child, and re-derives the ownership and upgrade
	/// values.
	/// </summary>
	private void UpdateCar () {
		jsonCars = new JSONObject (PlayerPrefs.GetString ("Cars"), -2, false, false);
		jsonSettings = new JSONObject (PlayerPrefs.GetString ("Settings"), -2, false, false); 

		// Child index i is also used as an index into jsonCars["cars"], so the JSON list needs at
		// least as many entries as there are children.
		for (int i = 0; i<transform.childCount; i++) {
						
						// Any car saved at height 5 unlocks ACHIEVEMENT_ID_1.
						if(int.Parse(jsonCars["cars"][i]["height"].ToString().Replace("\"", string.Empty))==5){
							Achievements.Unlock ("ACHIEVEMENT_ID_1");
						}
						// Any car with tuning, power and rope all at 5 unlocks ACHIEVEMENT_ID_2.
						if(int.Parse(jsonCars["cars"][i]["tuning"].ToString().Replace("\"", string.Empty))==5 && int.Parse(jsonCars["cars"][i]["power"].ToString().Replace("\"", string.Empty))==5 && int.Parse(jsonCars["cars"][i]["rope"].ToString().Replace("\"", string.Empty))==5){
							Achievements.Unlock ("ACHIEVEMENT_ID_2");
						}
						
						
						
						GameObject obj = transform.GetChild(i).gameObject;
		
			// If no CarS entry has this child as carobj, IDcar keeps its previous value.
			for(int z=0; z<CarS.Length; z++){
				if((CarS[z].carobj==obj) && (Select==i)){
					IDcar=z;
					break;
				}
			}
						if (Select != i)
								obj.SetActive (false);
						else
								obj.SetActive (true);		
		}

		//check var
		string temp = string.Empty;
		buycar = false;
	
			// The car counts as owned if either the "Cars" or the "CarsPay" entry has buy set to
			// true.
			if ((bool.Parse (jsonCars ["cars"] [IDcar] ["buy"].ToString ().Replace ("\"", string.Empty))!=true) && (bool.Parse (jsonCarsPay ["cars"] [IDcar] ["buy"].ToString ().Replace ("\"", string.Empty))!=true)) {
						buycar = false;
						
						temp = "" + Lang.mess ["ls_buy"];
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = temp;
				} else {

						buycar = true;
						
						temp = "" + Lang.mess ["ls_tuning"];
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = temp;
				}

		// The lock and the price are shown only while the car is not owned.
		ui_textbuycar.gameObject.SetActive (!buycar);
		ui_cost_back.gameObject.SetActive (!buycar);
		ObscuredInt fontsize=500/temp.Length;
		ui_buy_button.FindChild("Text").GetComponent<Text>().fontSize = fontsize;

		ui_lock.gameObject.SetActive (!buycar);
		
		// The unscaled price is shown here; the purchase panel shows the CostP-scaled one.
		ui_textbuycar.text = CarS [IDcar].cost_score.ToString ();
		
			
		// Resets every working value from the save, which discards any unpurchased previews.
		car_tuning = int.Parse (jsonCars ["cars"] [IDcar] ["tuning"].ToString ().Replace ("\"", string.Empty));
		car_wheel = int.Parse (jsonCars ["cars"] [IDcar] ["wheel"].ToString ().Replace ("\"", string.Empty));
		car_height = float.Parse (jsonCars ["cars"] [IDcar] ["height"].ToString ().Replace ("\"", string.Empty));
		car_power = int.Parse (jsonCars ["cars"] [IDcar] ["power"].ToString ().Replace ("\"", string.Empty));
		car_rope = int.Parse (jsonCars ["cars"] [IDcar] ["rope"].ToString ().Replace ("\"", string.Empty));
		car_beep = int.Parse (jsonCars ["cars"] [IDcar] ["beep"].ToString ().Replace ("\"", string.Empty));
		car_buyd = true;
		
		
		//////////traktor
		if(CarS[IDcar].tracktor && CarS[IDcar].track){
			car_wheel=19;}
		
		txt_carname.text=""+Lang.mess[jsonCars["cars"][IDcar]["lang_name"].ToString().Replace("\"", string.Empty)];
		txt_cargo.text=CarS[IDcar].cargo.ToString();
		
		
		
		// update_wheels comes first because update_body reads the selected wheel prefab's scale
		// and redraws the bridge lines.
		update_wheels ();
		update_body ();

		if (showerror)
			Debug.LogWarning (transform.GetChild (Select).name + " | ID: " + IDcar + " | Tun: " + car_tuning + " | Wh: " + car_wheel + " | Hei: " + car_height + " | Pwr: " + car_power + " | Rop: " + car_rope); 

		sys_id_last = Select;
		// In the colour state the button text is blank; Mathf.Max keeps the divisor at least 1.
		if (sys_window == 56) {
			temp = "";
			ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = temp;
			fontsize=500/Mathf.Max(temp.Length, 1);
			ui_buy_button.FindChild("Text").GetComponent<Text>().fontSize = fontsize;
		}
	}

	/// <summary>
	/// Completes the cash purchase for the current confirmation state. Every path reloads the car
	/// and the money afterwards.
	/// </summary>
	public void BuyCash () {
		
		sound_next.Play ();
		if (sys_window == 100) {
				ObscuredInt money = int.Parse(jsonSettings["settings"]["save"]["money"].ToString().Replace("\"", string.Empty));
				// Casting to int truncates: 12345*0.8 = 9876.0 becomes 9876.
				if((int)money >= (int)(CarS[IDcar].cost_score*CostP)){
						Summa=Summa+(int)(CarS[IDcar].cost_score*CostP);
						jsonSettings["settings"]["save"].SetField("money",((int)money-(int)(CarS[IDcar].cost_score*CostP)).ToString());
						jsonCars["cars"][IDcar.ToString()].SetField ("buy", "true");
						PlayerPrefs.SetString ("Cars", jsonCars.Print (false));
						PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 
						
						Achievements.Unlock ("ACHIEVEMENT_ID_3");
						if(CarS[IDcar].Truck){
												Achievements.Unlock ("ACHIEVEMENT_ID_4");
										}
										
										int count=0;
										
										// Counts owned cars from "Cars" only; ACHIEVEMENT_ID_5
										// unlocks when every entry is bought.
										for(int i=0; i<jsonCars["cars"].list.Count;i++){
											if(bool.Parse(jsonCars["cars"][i]["buy"].ToString().Replace("\"", string.Empty))){
												count++;
											}
										}
										
										if(count==jsonCars["cars"].list.Count){
											Achievements.Unlock ("ACHIEVEMENT_ID_5");
										}
										
										
						// ButtonBack moves state 100 back to 0 before the reload.
						ButtonBack();
						UpdateCar ();
						UpdateCash ();
				}else{
				AndroidMessage.Create(""+Lang.mess["attention"], ""+Lang.mess["none_money"]);
						ButtonBack();
				
						UpdateCar();
						UpdateCash ();
				}
		}
		
		
		// Recomputes the same level sum as ButtonBuy. On success, it stores the new level as this
		// car's digit in ls_bodybuy and saves it as the current tuning.
		if (sys_window == 102) {
			ObscuredInt count=int.Parse(PlayerPrefs.GetString("ls_bodybuy").Substring(IDcar,1));
			ObscuredInt tempcost=0;
			for(int i=count; i<car_tuning; i++)
			{
				tempcost=tempcost+(int)((CarS[IDcar].cost_score/100)*(13+((i+1)*5))*CostP);
			}
				ObscuredInt money=int.Parse(jsonSettings["settings"]["save"]["money"].ToString().Replace("\"", string.Empty));
				if(money>=tempcost){
					Summa=Summa+tempcost;
					jsonSettings["settings"]["save"].SetField("money",((int)money-tempcost).ToString());
					count=car_tuning;
					string temp="";
					// Rebuilds the string with only the character at IDcar replaced. A single
					// digit is enough because levels stay between 0 and 5.
					for(int i=0;i<PlayerPrefs.GetString("ls_bodybuy").Length;i++)
					{
						
						if(i==IDcar){
							temp=temp+count.ToString();
						}else{
							temp=temp+PlayerPrefs.GetString("ls_bodybuy").Substring(i,1);
						}
					}
					PlayerPrefs.SetString("ls_bodybuy",temp);
			jsonCars["cars"][IDcar.ToString()].SetField ("tuning", car_tuning.ToString ());
			PlayerPrefs.SetString ("Cars", jsonCars.Print (false));
			PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 

						sys_window = 51;
						ui_buy_donate_cash.gameObject.SetActive(false);
						ui_arrow.gameObject.SetActive(true);
						ui_buy_button.gameObject.SetActive(true);
						ui_testdrive.gameObject.SetActive(true);			
	
						UpdateCar ();
						UpdateCash ();
				}else{
				AndroidMessage.Create(""+Lang.mess["attention"], ""+Lang.mess["none_money"]);
						ButtonBack();
				
						UpdateCar();
					UpdateCash ();
				}
		}
		
		// Horn purchase. The string is split into the blocks before and after this car, and the
		// car_beep character is set to "1". For IDcar 2, before holds characters 0–39, the block
		// is 40–59, and after starts at 60.
		if (sys_window == 111) {
			
			ObscuredInt tempcost=0;
				
			tempcost=(int)((CarS[IDcar].cost_score/100)*(((int)car_beep*8)+20)*CostP);
			
			string tempbuy= PlayerPrefs.GetString("ls_beepbuy");
			string bought=tempbuy.Substring(IDcar*20,20);
			ObscuredInt money=int.Parse(jsonSettings["settings"]["save"]["money"].ToString().Replace("\"", string.Empty));
				if(money>=tempcost){
					Summa=Summa+tempcost;
					jsonSettings["settings"]["save"].SetField("money",((int)money-tempcost).ToString());
				
					//////////////////////Parts
					string before=tempbuy.Substring(0, IDcar*20);
					string after=tempbuy.Substring(IDcar*20+20);
					string temp=string.Empty;
					for(int i=0;i<bought.Length;i++)
					{
						
						if(i==(int)car_beep){
							temp=temp+"1";
						}else{
							temp=temp+bought.Substring(i,1);
						}
					}											
					PlayerPrefs.SetString("ls_beepbuy",before+temp+after);
					
					
					jsonCars["cars"][IDcar.ToString()].SetField ("beep", car_beep.ToString ());
					PlayerPrefs.SetString ("Cars", jsonCars.Print (false));
					PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 
					
						UpdateCar ();
						UpdateCash ();		
					
				
						// Returns to the horn screen. BeepPlay then recomputes the button from
						// ownership, replacing the text set just before it.
						sys_window = 57;
						ui_buy_donate_cash.gameObject.SetActive(false);
						ui_arrow.gameObject.SetActive(true);
						ui_buy_button.gameObject.SetActive(true);
						ui_testdrive.gameObject.SetActive(true);	
						
						
			string txt=string.Empty;
			ui_buy_button.GetComponent<Button>().interactable=false;					
			txt=""+Lang.mess["ls_be_set"];
			ui_buy_button.FindChild("Text").GetComponent<Text>().text = txt;
			ObscuredInt fontsize=500/txt.Length;
			ui_buy_button.FindChild("Text").GetComponent<Text>().fontSize = fontsize;
			
			UpdateCar ();
			UpdateCash();
			BeepPlay();
				}else{
				AndroidMessage.Create(""+Lang.mess["attention"], ""+Lang.mess["none_money"]);
						ButtonBack();
				
						UpdateCar();
						UpdateCash ();
						}
		}

		
		// Wheel purchase. It sets the same character flag in ls_whsbuy and equips the wheel;
		// buying slot 19 also unlocks ACHIEVEMENT_ID_6.
		if (sys_window == 103) {
			ObscuredInt tempcost=0;
			if(car_wheel!=19){
			tempcost=(int)((CarS[IDcar].cost_score/100)*(((int)car_wheel*8)+20)*CostP);
			}else{
			tempcost=(int)((CarS[IDcar].cost_score/100)*10*CostP*65);
			}
				string tempbuy= PlayerPrefs.GetString("ls_whsbuy");
			string bought=tempbuy.Substring(IDcar*20,20);
			ObscuredInt whcur=int.Parse(jsonCars["cars"][IDcar]["wheel"].ToString().Replace("\"", string.Empty));
			ObscuredInt money=int.Parse(jsonSettings["settings"]["save"]["money"].ToString().Replace("\"", string.Empty));
				if(money>=tempcost){
					Summa=Summa+tempcost;
					jsonSettings["settings"]["save"].SetField("money",((int)money-tempcost).ToString());
		
		//////////////////////Parts
					string before=tempbuy.Substring(0, IDcar*20);
					string after=tempbuy.Substring(IDcar*20+20);
					string temp=string.Empty;
					for(int i=0;i<bought.Length;i++)
					{
						
						if(i==(int)car_wheel){
							temp=temp+"1";
						}else{
							temp=temp+bought.Substring(i,1);
						}
					}											
					PlayerPrefs.SetString("ls_whsbuy",before+temp+after);
					
					if(car_wheel==19){
						Achievements.Unlock ("ACHIEVEMENT_ID_6");
					}
					jsonCars["cars"][IDcar.ToString()].SetField ("wheel", car_wheel.ToString ());
					PlayerPrefs.SetString ("Cars", jsonCars.Print (false));
					PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 
					UpdateCar ();
					UpdateCash ();						
					
						sys_window = 52;
						ui_buy_donate_cash.gameObject.SetActive(false);
						ui_arrow.gameObject.SetActive(true);
						ui_buy_button.gameObject.SetActive(true);
						ui_testdrive.gameObject.SetActive(true);			
					
						UpdateCar ();
						UpdateCash();
				}else{
				AndroidMessage.Create(""+Lang.mess["attention"], ""+Lang.mess["none_money"]);
						ButtonBack();
				
						UpdateCar();
					UpdateCash ();
				}
		}
		
	}




	
	/// <summary>
	/// Starts a store purchase through the Donate component on "MAIN". The product name is the
	/// car's lang_name, plus "_tuning", "_beep", "_wheels" or "_track" depending on the state, e.g.
	/// "name_wheels".
	/// </summary>
	public void BuyDonate () {
		sound_next.Play ();
		if (sys_window == 100) {
			// Clearing end_operation and setting operation makes Update reload the car once Donate
			// reports that it has finished.
			Donate.end_operation = false;
				GameObject.Find("MAIN").GetComponent<Donate>().Buy(jsonCars["cars"][IDcar.ToString()]["lang_name"].ToString().Replace("\"", string.Empty));
				operation=true;
		}
		
		
		if (sys_window == 102) {
			Donate.end_operation = false;
				GameObject.Find("MAIN").GetComponent<Donate>().Buy(jsonCars["cars"][IDcar.ToString()]["lang_name"].ToString().Replace("\"", string.Empty)+"_tuning");
				operation=true;
		}

		if (sys_window == 111) {
			Donate.end_operation = false;
				GameObject.Find("MAIN").GetComponent<Donate>().Buy(jsonCars["cars"][IDcar.ToString()]["lang_name"].ToString().Replace("\"", string.Empty)+"_beep");
				operation=true;
		}

		if (sys_window == 103) {
			Donate.end_operation = false;
			if(car_wheel!=19){
				GameObject.Find("MAIN").GetComponent<Donate>().Buy(jsonCars["cars"][IDcar.ToString()]["lang_name"].ToString().Replace("\"", string.Empty)+"_wheels");
			}else{
				GameObject.Find("MAIN").GetComponent<Donate>().Buy(jsonCars["cars"][IDcar.ToString()]["lang_name"].ToString().Replace("\"", string.Empty)+"_track");
			}
				operation=true;
		}
			// Runs for every state, leaving the confirmation screen, e.g. 100 goes to 0 and 103
			// goes to 52.
			ButtonBack ();

	}

	public void ArrowRight () {
		sound_next.Play ();


		// Up or Down Numbers Car
		if (sys_window == 0) {
						Select++;
						if (Select == -1)
								Select = CarS.Length - 1;
						if (Select == CarS.Length)
								Select = 0;
						UpdateCar ();
				}
		
		// No bound is checked here. BeepPlay disables the right arrow at the last clip, which
		// keeps car_beep inside beep.
		if (sys_window == 57) {
					
					//change +1	-------------

					car_beep++;
					
					BeepPlay();
			
				}	
				
				//	tun
		if (sys_window == 51) {
					// Tuning preview is capped at 5.
					if (car_tuning < 5)
						car_tuning++;
			
						update_body ();
						update_wheels();
				}

				// wheel
		if (sys_window == 52) {
			
			// itemp is 1 for tracked cars and 2 otherwise, so the search below excludes the last
			// slot for cars without track. With 20 slots and no track it stops at i<19.
			ObscuredInt itemp=1;
						if(!CarS[IDcar].track)
						{
							itemp=2;
						}
						
						if (car_wheel < WheelS.Length-1) {
				// When the next slot is empty, this jumps to the next non-null slot. If none is
				// found, car_wheel stays unchanged.
				if(WheelS[car_wheel+1].whobj==null){

					for(int i=(int)car_wheel+1; i<WheelS.Length-itemp+1; i++)
					{
						if(WheelS[i].whobj!=null){

							car_wheel=i;		
							break;
						}
						
					}
					
				}else{
				car_wheel++;
				}
			}
						update_body ();
						update_wheels();
			
				}
		

				// height
		if (sys_window == 53) {
			
			// Height preview is capped at 5.
			if (car_height < 5)
				car_height++;

						update_body ();
				}
				
				
	}

	public void ArrowLeft () {
		sound_next.Play ();
		// Up or Down Numbers Car
		
				if (sys_window == 57) {
					
					//change -1	-------------
										
					car_beep--;
					
					BeepPlay();
				}		
		if (sys_window == 0) {
						// Previous car. It wraps from 0 to the last index.
						Select--;
						if (Select == -1)
								Select = CarS.Length - 1;
						if (Select == CarS.Length)
								Select = 0;
						UpdateCar ();
				}
		
				//	tun
		if (sys_window == 51) {
					if (car_tuning > 0)
						car_tuning--;
			
						update_body ();
						update_wheels();
				}

			// wheel
		if (sys_window == 52) {
						if (car_wheel > 0) {

				// Skips empty slots downward to the nearest non-null slot; if none is found,
				// car_wheel stays unchanged.
				if(WheelS[car_wheel-1].whobj==null){

					for(int i=(int)car_wheel-1; i>=0; i--)
					{
						if(WheelS[i].whobj!=null){
							car_wheel=i;		
							break;
						}
						
					}
					
				}else{
				car_wheel--;
				}
			}
						update_body ();
						update_wheels();
				}


				// height
		if (sys_window == 53) {
			// Height preview stays at −5 or above.
			if (car_height > -5)
				car_height--;

						update_body ();
				}
	}

	/// <summary>
	/// Each child of the selected car's "Wheels" is a mount: its old wheel is destroyed and a new
	/// one is instantiated. Destroy takes effect at the end of the frame, so the loop over
	/// childCount is not disturbed.
	/// </summary>
	private void update_wheels () {
		Transform wheels = transform.Find (transform.GetChild (Select).name + "/Wheels");
				for (int i = 0; i < wheels.childCount; i++) {
						GameObject whch = wheels.GetChild (i).gameObject;
						for (int i2 = 0; i2 < whch.transform.childCount; i2++) {
								Destroy (whch.transform.GetChild (i2).gameObject);
						}

			GameObject obj=null;
			// Stock truck wheels: the first two mounts get TruckWH01, and the rear mounts get
			// TruckWH02 unless DoubleWheel is false.
			if(car_wheel==0 && CarS[IDcar].Truck){
			if(i<2){
			obj = (GameObject)GameObject.Instantiate (TruckWH01);
			}else if(!CarS[IDcar].DoubleWheel){
			obj = (GameObject)GameObject.Instantiate (TruckWH01);
			}else{
			obj = (GameObject)GameObject.Instantiate (TruckWH02);
			}
			
				obj.name = "new wheel";
			obj.transform.SetParent (whch.transform);
			obj.transform.localPosition = new Vector3 (0, 0, 0);
			obj.transform.localRotation = Quaternion.Euler (0, 0, 0);
			// The scale is the mount's scale plus the prefab's scale: (1,1,1) plus (0.2,0.2,0.2)
			// gives (1.2,1.2,1.2).
			obj.transform.localScale = new Vector3 (whch.transform.localScale.x, whch.transform.localScale.y, whch.transform.localScale.z);
			obj.transform.localScale +=TruckWH01.transform.localScale;
			}
			
			// Every other case uses the catalogue wheel for car_wheel.
			if(car_wheel!=0 || !CarS[IDcar].Truck){	
			obj =  (GameObject)GameObject.Instantiate (WheelS [(int)car_wheel].whobj);
				obj.name = "new wheel";
				obj.transform.SetParent (whch.transform);
				obj.transform.localPosition = new Vector3 (0, 0, 0);
				obj.transform.localRotation = Quaternion.Euler (0, 0, 0);
				obj.transform.localScale = new Vector3 (whch.transform.localScale.x, whch.transform.localScale.y, whch.transform.localScale.z);
				obj.transform.localScale +=WheelS [(int)car_wheel].whobj.transform.localScale;
				}
				
				}

		//Wheel ADD
				Transform whsadd=null;
				// An optional "WheelAdd" object gets the catalogue wheel on each of its children,
				// even when stock truck wheels are in use.
				if(GameObject.Find("WheelAdd")!=null){
				whsadd = GameObject.Find("WheelAdd").transform;
				}
				if (whsadd != null) {
						for (int i = 0; i < whsadd.childCount; i++) {
								GameObject whch = whsadd.GetChild (i).gameObject;
								for (int i2 = 0; i2 < whch.transform.childCount; i2++) {
										Destroy (whch.transform.GetChild (i2).gameObject);
								}
				
					GameObject obj =  (GameObject)GameObject.Instantiate (WheelS [(int)car_wheel].whobj);
										obj.name = "new wheel";
										obj.transform.SetParent (whch.transform);
										obj.transform.localPosition = new Vector3 (0, 0, 0);
										obj.transform.localRotation = Quaternion.Euler (0, 0, 0);
										obj.transform.localScale = new Vector3 (whch.transform.localScale.x, whch.transform.localScale.y, whch.transform.localScale.z);
					obj.transform.localScale +=WheelS [(int)car_wheel].whobj.transform.localScale;
										
								}
						}
						
						// Redraws the bridge lines between mounts 0–1, 2–3 and so on. childCount/2
						// uses integer division, so 5 mounts give 2 lines. No lines are drawn for
						// slot 19.
						for(int i=0;i<mosts.transform.childCount;i++){
							Destroy(mosts.transform.GetChild(i).gameObject);
							}
									
						Transform Wh = transform.Find (transform.GetChild (Select).name + "/Wheels");	

				float num = Wh.childCount / 2;
					if(num>=1 &&  car_wheel!=19){
						for (int i=0; i<Mathf.FloorToInt(num); i++) {

							GameObject go= (GameObject)GameObject.Instantiate(Most);
							go.GetComponent<LineRenderer>().SetPosition(0,wheels.GetChild(i*2).transform.position);
							go.GetComponent<LineRenderer>().SetPosition(1,wheels.GetChild(i*2+1).transform.position);
							go.transform.SetParent(mosts.transform);
						}
					}
			
	}

	/// <summary>
	/// Enables both arrows, applies the button, price and arrow rules of the current state, and
	/// then applies the model changes: rope, height, tuning parts, track, texture and bridges.
	/// </summary>
	private void update_body () {

				ui_arrow_right.GetComponent<Button>().interactable=true;
				ui_arrow_left.GetComponent<Button>().interactable=true;


	// Rope button text: 0 shows buy, 1–4 shows upgrade with the price, and 5 shows max.
	if (sys_window == 55) {
		
					costtun=(int)(((int)CarS[IDcar].cost_score/100)*(12+((5*(int)car_rope)+1))*CostP);
					
					ui_textbuycar.text = costtun.ToString ();	
		
		if(((int)car_rope!=0) && ((int)car_rope!=5)){
			ui_cost_back.gameObject.SetActive(true);
			ui_textbuycar.gameObject.SetActive(true);

						string txt=string.Empty;
						txt = "" + Lang.mess ["ls_upgrade"];
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
						ObscuredInt fontsize = 500 / txt.Length;
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;
		}

		if((int)car_rope==5){
						string txt=string.Empty;
						txt = "" + Lang.mess ["ls_max"];
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
						ObscuredInt fontsize = 500 / txt.Length;
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;
		}

		if((int)car_rope==0){
			string txt=string.Empty;
						txt = "" + Lang.mess ["ls_buy"];
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
						ObscuredInt fontsize = 500 / txt.Length;
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;
		}
	

	}


		
		// Below power 5 it shows the next step's price and an upgrade label; at 5 it shows max.
		if (sys_window == 54) {
			if(((int)car_power < 5)){
					
		costtun=(int)(((int)CarS[IDcar].cost_score/100)*(35+((5*(int)car_power)+1))*CostP);
		
		ui_textbuycar.text = costtun.ToString ();

			ui_cost_back.gameObject.SetActive(true);
			ui_textbuycar.gameObject.SetActive(true);
				

					string txt=string.Empty;
					txt = "" + Lang.mess ["ls_upgrade"];
					ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
					ObscuredInt fontsize = 500 / txt.Length;
					ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;

			}else{
					string txt=string.Empty;
					txt = "" + Lang.mess ["ls_max"];
					ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
					ObscuredInt fontsize = 500 / txt.Length;
					ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;
			}
		}	

		// Tunning
		if (sys_window == 51) {
			
			ObscuredInt count=int.Parse(PlayerPrefs.GetString("ls_bodybuy").Substring(IDcar,1));
			ObscuredInt tempcost=0;
			
			ObscuredInt temptuning=int.Parse(jsonCars["cars"][IDcar]["tuning"].ToString().Replace("\"", string.Empty));
			if(car_tuning>count){
			
		ui_cost_back.gameObject.SetActive(true);
		ui_textbuycar.gameObject.SetActive(true);
		ObscuredInt counts=int.Parse(PlayerPrefs.GetString("ls_bodybuy").Substring(IDcar,1));
		tempcost=0;
			for(int i=counts; i<car_tuning; i++)
			{
				tempcost=tempcost+(int)((CarS[IDcar].cost_score/100)*(13+((i+1)*5))*CostP);
			}
		costtun=tempcost;	
		
			ui_textbuycar.text = costtun.ToString ();


			}else{			

			ui_cost_back.gameObject.SetActive(false);	
			ui_textbuycar.gameObject.SetActive(false);
		
			string txt=string.Empty;
						txt = "" + Lang.mess ["ls_set"];
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
						ObscuredInt fontsize = 500 / txt.Length;
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;
			
			}
			
			// The saved level shows a disabled "already set" button.
			if(car_tuning==temptuning){


				string txt=string.Empty;
				txt = "" + Lang.mess ["ls_be_set"];
				ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
				ObscuredInt fontsize = 500 / txt.Length;
				ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;
						ui_buy_button.GetComponent<Button>().interactable=false;
			}else{
				ui_buy_button.GetComponent<Button>().interactable=true;
			}
			// The lock is hidden only when the selection is exactly one level above the paid
			// level. The font uses 80/(len/6), so 12 characters give 80/2 = 40.
			if(car_tuning==count+1){
				ui_lock.gameObject.SetActive(false);		




				string txt=string.Empty;
						txt = "" + Lang.mess ["ls_buy"];
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
						ObscuredInt fontsize=80/(txt.Length/6);
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;
			}else{
				ui_lock.gameObject.SetActive(true);
			}
			if(car_tuning==0){
	ui_arrow_left.GetComponent<Button>().interactable=false;
			}else{
				ui_arrow_left.GetComponent<Button>().interactable=true;
			}
			
			if(car_tuning==5){
	ui_arrow_right.GetComponent<Button>().interactable=false;
			}else{
				ui_arrow_right.GetComponent<Button>().interactable=true;
			}
			


		
	
				}


		if (sys_window == 52) {
						if (car_wheel == 0)
								ui_arrow_left.GetComponent<Button>().interactable=false;
						else
								ui_arrow_left.GetComponent<Button>().interactable=true;

			// For cars without track, the right limit is the highest non-null slot found by
			// scanning down from Length-2 to 2. With 20 slots where 18 is empty and 17 is not, the
			// limit is 17.
			ObscuredInt tryactive=(WheelS.Length-1);
			if(!CarS[IDcar].track){

					for(int i=WheelS.Length-2;i>1;i--){
			if(WheelS[i].whobj!=null){
			tryactive=i;
			break;
			}
				}
			}
			
			if (car_wheel == WheelS.Length-1 || (!CarS[IDcar].track && car_wheel==tryactive)){
								ui_arrow_right.GetComponent<Button>().interactable=false;
						}else{
								ui_arrow_right.GetComponent<Button>().interactable=true;
						}

			// Button and price depend on the selected slot's ownership character: unowned shows
			// buy with its price, the equipped slot shows a disabled "already set", and any other
			// owned slot offers to equip.
			string bought=PlayerPrefs.GetString("ls_whsbuy").Substring(IDcar*20,20);
			ObscuredInt whcur=int.Parse(jsonCars["cars"][IDcar]["wheel"].ToString().Replace("\"", string.Empty));
			for(int i=0; i<bought.Length; i++)
			{
				
				if(car_wheel==i){

					
					ObscuredInt a=int.Parse(bought.Substring(i,1));
					ObscuredInt tempcost=0;
					if(car_wheel!=19){
					tempcost=(int)((CarS[IDcar].cost_score/100)*(((int)car_wheel*8)+20)*CostP);
					}else{
					tempcost=(int)((CarS[IDcar].cost_score/100)*10*CostP*65);
					}
					
					if(a==0){
					ui_buy_button.GetComponent<Button>().interactable=true;
					
									ui_lock.gameObject.SetActive(true);
							ui_cost_back.gameObject.SetActive(true);
						ui_textbuycar.gameObject.SetActive(true);
						ui_textbuycar.text=tempcost.ToString(); 

						string txt=string.Empty;
						txt = "" + Lang.mess ["ls_buy"];
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
						ObscuredInt fontsize = 500 / txt.Length;
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;

					
					}else{
					
					
					if(car_wheel==whcur){
	
						string txt=string.Empty;
						txt = "" + Lang.mess ["ls_be_set"];
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
						ObscuredInt fontsize = 500 / txt.Length;
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;
							ui_buy_button.GetComponent<Button>().interactable=false;
						
									ui_lock.gameObject.SetActive(false);
							ui_cost_back.gameObject.SetActive(false);	
						ui_textbuycar.gameObject.SetActive(false);
						ui_textbuycar.text=tempcost.ToString();  
					}else{


						string txt=string.Empty;
						txt = "" + Lang.mess ["ls_set"];
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
						ObscuredInt fontsize = 500 / txt.Length;
						ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;
					ui_buy_button.GetComponent<Button>().interactable=true;
					
									ui_lock.gameObject.SetActive(false);
							ui_cost_back.gameObject.SetActive(false);
						ui_textbuycar.gameObject.SetActive(false);
						ui_textbuycar.text=tempcost.ToString();  
						}
					}	
							
								}
								}
				}
				if (sys_window == 53) {
			
			
			ObscuredInt beheight=int.Parse(jsonCars["cars"][IDcar]["height"].ToString().Replace("\"", string.Empty));

				// A height different from the saved one shows the change price,
				// |difference|*18*(cost/100)*CostP; the unchanged height disables the button.
				if((float)car_height!=beheight){
				ui_textbuycar.gameObject.SetActive(true);
					ui_textbuycar.text=((int)(Mathf.Abs((float) car_height-beheight)*18*((int)CarS[IDcar].cost_score/100)*CostP)).ToString();
					
					ui_cost_back.gameObject.SetActive(true);
					ui_buy_button.GetComponent<Button>().interactable=true;

							string txt=string.Empty;
							txt = "" + Lang.mess ["ls_change"];
							ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
							ObscuredInt fontsize = 500 / txt.Length;
							ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;

			}else{

								string txt=string.Empty;
								txt = "" + Lang.mess ["ls_non_change"];
								ui_buy_button.FindChild ("Text").GetComponent<Text> ().text = txt;
								ObscuredInt fontsize = 500 / txt.Length;
								ui_buy_button.FindChild ("Text").GetComponent<Text> ().fontSize = fontsize;
						ui_textbuycar.gameObject.SetActive(false);
					ui_cost_back.gameObject.SetActive(false);
					ui_buy_button.GetComponent<Button>().interactable=false;
			}


				if (car_height == -5)
						ui_arrow_left.GetComponent<Button>().interactable=false;
				else
						ui_arrow_left.GetComponent<Button>().interactable=true;
			
				
				if (car_height == 5) 
					ui_arrow_right.GetComponent<Button>().interactable=false;
				else
					ui_arrow_right.GetComponent<Button>().interactable=true;
				}



		//RENDEROFF
		if((int)car_rope!=0 && (int)car_wheel!=19){
		transform.Find (transform.GetChild (Select).name + "/body/ROPE").gameObject.SetActive (true);
		}else{
		transform.Find (transform.GetChild (Select).name + "/body/ROPE").gameObject.SetActive (false);
		}


		//Transform
		Transform cur_car = transform.Find (transform.GetChild (Select).name);



		Transform cur_body = transform.Find (transform.GetChild (Select).name + "/body");


		// Lift from the wheel size: (front-left mount scale + prefab scale − 1)*0.5. With 1 and
		// 0.2 this gives 0.1, so at car_height 4 the body sits at 4/40 + 0.3 = 0.4 and the car at
		// y = 0.1.
		float height_edit = (cur_car.FindChild ("Wheels/WheelFL").transform.localScale.x + WheelS [(int)car_wheel].whobj.transform.localScale.x - 1) * 0.5f;

		

		cur_body.localPosition = new Vector3 (0, ((float)car_height / 40) + (height_edit * 3), 0);
		cur_car.position = new Vector3 (cur_car.position.x, height_edit, cur_car.position.z);
		
		
		
		////////Tunning
		
		if(!CarS[IDcar].TunRev){
		for(int i=0; i<cur_body.Find("tuning").childCount; i++){
		if(i+1<=car_tuning){
		cur_body.Find("tuning").GetChild(i).gameObject.SetActive(true);
		}else{
		cur_body.Find("tuning").GetChild(i).gameObject.SetActive(false);
		}
		}
		
		}else{
		
		for(int i=0; i<cur_body.Find("tuning").childCount; i++){
			cur_body.Find("tuning").GetChild(i).gameObject.SetActive(false);
		}
		
		if(car_tuning!=0){
		cur_body.Find("tuning").GetChild(car_tuning-1).gameObject.SetActive(true);
		}
		}
		
		

		// Tractor Wheel
		
		if(cur_body.Find("WH_GUS")!=null && cur_car.Find("track")!=null){
			if(car_wheel==19){
		cur_body.Find("WH_GUS").gameObject.SetActive(true);
		cur_car.Find("track").gameObject.SetActive(true);
				
				for(int i=0;i<CarS[IDcar].track_render.Length;i++){
			if(CarS[IDcar].track_render[i]!=null){
				CarS[IDcar].track_render[i].SetActive(false);
			}
			}
				}else{
		cur_body.Find("WH_GUS").gameObject.SetActive(false);
		cur_car.Find("track").gameObject.SetActive(false);
		}
		}
		
		
		////ARMOR
		
				if (IDcar == 16) {
						if (car_tuning == 5) {
								CarS [IDcar].matchange.mainTexture = CarS [IDcar].texture2;		
						} else {
								CarS [IDcar].matchange.mainTexture = CarS [IDcar].texture1;
						}
				}

	// The bridges are rebuilt after the car has been moved, so the lines follow the new mount
	// positions.
	for(int i=0;i<mosts.transform.childCount;i++){
							Destroy(mosts.transform.GetChild(i).gameObject);
							}
							
							
						Transform Wh = transform.Find (transform.GetChild (Select).name + "/Wheels");	

				float num = Wh.childCount / 2;
					if(num>=1 && car_wheel!=19){
						for (int i=0; i<Mathf.FloorToInt(num); i++) {

							GameObject go= (GameObject)GameObject.Instantiate(Most);
							go.GetComponent<LineRenderer>().SetPosition(0,Wh.GetChild(i*2).transform.position);
							go.GetComponent<LineRenderer>().SetPosition(1,Wh.GetChild(i*2+1).transform.position);
							go.transform.SetParent(mosts.transform);
						}
					}	
		
		
		UpdateCash();
	}

	
	/// <summary>
	/// Menu buttons pass U, and the state becomes 50+U: 1 body tuning, 2 wheels, 3 height, 4 power,
	/// 5 rope, 6 colour, 7 horn. The old bridges are cleared because update_body draws them again.
	/// </summary>
	public void Upgrade (int U) {
		
		for(int i=0;i<mosts.transform.childCount;i++){
							Destroy(mosts.transform.GetChild(i).gameObject);
							}
							
						sys_window = 50 + U;
			update_body ();
	
		if(sys_window==51 || sys_window==52 || sys_window==53){
		ui_updatebut.gameObject.SetActive(false);
		ui_arrow.gameObject.SetActive(true);
		ui_buy_button.gameObject.SetActive(true);
		ui_testdrive.gameObject.SetActive(true);
		}
		
		// Power and rope are one-step purchases without arrows; at level 5 their buy button is
		// disabled.
		if(sys_window==54 || sys_window==55){
		ui_updatebut.gameObject.SetActive(false);
		ui_arrow.gameObject.SetActive(false);
		ui_buy_button.gameObject.SetActive(true);
		ui_testdrive.gameObject.SetActive(true);
		ui_cost_back.gameObject.SetActive(true);
		ui_textbuycar.gameObject.SetActive(true);
		
		if(sys_window==54 &&  (int)car_power==5)
		{
		ui_buy_button.GetComponent<Button>().interactable=false;
		ui_cost_back.gameObject.SetActive(false);
		ui_textbuycar.gameObject.SetActive(false);
		}
		if(sys_window==55 && (int)car_rope==5)
		{
		ui_buy_button.GetComponent<Button>().interactable=false;
		ui_cost_back.gameObject.SetActive(false);
		ui_textbuycar.gameObject.SetActive(false);
		}
		
		}
		
		// The horn screen keeps the arrows and starts by playing the current horn through
		// BeepPlay.
		if(sys_window==57)
		{
		ui_updatebut.gameObject.SetActive(false);
		ui_arrow.gameObject.SetActive(true);
		ui_buy_button.gameObject.SetActive(true);
		ui_testdrive.gameObject.SetActive(true);	
		BeepPlay();
		}

		if (sys_window == 900) {
		}
	}

	/// <summary>
	/// Shows the money, checks the total-spent achievement, fills the progress bars, and saves
	/// Settings on every call.
	/// </summary>
	private void UpdateCash () {
		ui_textcash.text = jsonSettings["settings"]["save"]["money"].ToString().Replace("\"",string.Empty);
		
		
		if((int)Summa>500000){
							Achievements.Unlock ("ACHIEVEMENT_ID_7");
							}
		
		
		
		ObscuredInt count=0;
		ObscuredInt count_cur=0;
		// count is the number of non-null wheel slots, and count_cur is the 1-based position of
		// car_wheel among them. For cars without track the last slot is dropped, so the 4th of 10
		// slots fills 4/9.
		for(int i=0; i<WheelS.Length;i++){
			if(WheelS[i].whobj!=null){
			count++;
			}
			if(i==(int)car_wheel){
			count_cur=count;
			}
		}
		
		if(!CarS[IDcar].track){
		count--;
		}
		// Six steps from 0 to 5: tuning 2 gives 3*16.67/100 = 0.5.
		tun_body.fillAmount=((float)(((int)car_tuning+1)*(16.666666f))/100);
		tun_wheels.fillAmount=(float)(1)*count_cur/count;
		tun_engine.fillAmount=(float)((int)car_power+1)/6;
		// Maps height −5..5 onto 0..1, so 0 gives 0.5.
		tun_height.fillAmount=(float)((car_height+5))/10;
		tun_rope.fillAmount=(float)((int)car_rope+1)/6;

		PlayerPrefs.SetString ("Settings", jsonSettings.Print (false)); 
	}

	/// <summary>
	/// Polls until the pending store purchase finishes, then reloads ownership once.
	/// </summary>
	void Update () {
		if (Donate.end_operation && operation) {
						operation = false;
						UpdateCar ();
								}
	}

	public void DefColor () {
	}

	/// <summary>
	/// Stores the car index and the test-drive flag, sets the target scene "map_0", and loads
	/// "LoadLevel".
	/// </summary>
	public void OpenTestDrive () {
	sound_next.Play ();
		PlayerPrefs.SetInt ("CarTestDriveID", IDcar);
		PlayerPrefs.SetString ("TestDrive", "true");
		PlayerPrefs.SetString ("loadlevel", "map_0");
		Application.LoadLevel ("LoadLevel");
	}
	
	/// <summary>
	/// Random.Range with integer bounds returns 0–3, so the value 2 gives a 1-in-4 chance. After
	/// one show, AdShow blocks any further attempts.
	/// </summary>
	void Admob(){
	
		if(!AdShow){
		int chance=UnityEngine.Random.Range(0,4);
		if(chance==2){
		ShowAdMob();
		AdShow = true;
		}
		}
	}
	
	 void ShowAdMob () {
         GameObject.Find("AdMobFullscreen").GetComponent<AndroidAdMobBannerInterstitial>().ShowBanner();		
     }

     void HideAdMob () {
         GameObject.Find("AdMobBanner").GetComponent<AndroidAdMobBanner>().HideBanner();		
     }

	}
