/*
 * Lets the player stretch a winch rope from the current car to a tapped tree or car. A button
 * calls Activate, and Update runs ActivateRope a moment later, which toggles the selection flags
 * and the button sprite. While selection is on, Update raycasts the next click or touch release
 * and checks the target's tag and distance against the car's rope level. If the target is in
 * reach, it picks the nearer rope points and passes both ends to the car slot's Rope component.
 * Per-car state lives in two-slot arrays indexed by MainScript.curr_car_id.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ropes : MonoBehaviour {

	private Ray                 ray;
	private RaycastHit          hit;
	public static GameObject    tree;
	public static GameObject    car;
	public static GameObject    lebedka;
	private float               dlina;
	
	/// <summary>
	/// Rope level from the car's JSON entry, raised by 5 for premium, recomputed on every tap on a
	/// valid target.
	/// </summary>
	public static int 		dlina_save;
	private GameObject		OtkydaObj;
	private GameObject 		KydaObj;

	/// <summary>
	/// Button sprites: index 0 while the rope is off, index 1 while waiting for a target.
	/// </summary>
	public Sprite[] Rope = new Sprite[2];
	public GameObject ButtonRope;
	public GameObject[] RopesObjs = new GameObject[2];
	
	private bool RopeStart;
	/// <summary>
	/// RopesActivate says whether rope mode is on; RopesStart says whether a target is still
	/// awaited and is cleared once a rope is attached.
	/// </summary>
	bool[] RopesActivate = new bool[2];
	bool[] RopesStart = new bool[2];
	
	/// <summary>
	/// Set in Start from the mere presence of the premium_7day key, whatever its value.
	/// </summary>
	private bool premium;
	private bool ls_rope;
	private float ls_int;

	public static bool activate_one_mission;
	
	void  Start (){
		if(PlayerPrefs.HasKey("premium_7day")){
			premium = true;
		}else{
			premium = false;
		}
		RopesActivate[0]=false;
		RopesActivate[1]=false;
		
		RopesStart[0]=false;
		RopesStart[1]=false;
	}
	
	
	public void CheckRope(){
		// The level is stored as a quoted JSON value, so quotes are stripped before parsing;
		// non-numeric text throws.
		int length = int.Parse(MainScript.jsonCars["cars"]["" + GameObject.Find("MAIN").GetComponent<MainScript>().SelectCars[MainScript.curr_car_id]]["rope"].ToString().Replace("\"", ""));
		
		
		if (length == 0) {
			ButtonRope.SetActive(false);
		} else {
			ButtonRope.SetActive(true);
		}
		
		if(MainScript.curr_car.GetComponent<InfoCar>()._TypeCar == TypeCar.Tank){
			ButtonRope.SetActive(false);
		}
			
		string label = "";
		
		// Levels outside 1 to 5 leave the label empty.
		if(length == 1){
			label = "3 m.";
		}
		if(length == 2){
			label = "6 m.";
		}
		if(length == 3){
			label = "15 m.";
		}
		if(length == 4){
			label = "20 m.";
		}
		if(length == 5){
			label = "40 m.";
		}

		if(GameObject.Find ("RopeButton/Text")) GameObject.Find ("RopeButton/Text").GetComponent<Text>().text = "" + label;
		
	}
	
	public void Activate(){
		ls_rope = true;
	}
    	

	
	public void ActivateRope(){
		activate_one_mission = true;
		// Both flags toggle together, so one press starts selection and the next press cancels it.
		RopesStart[MainScript.curr_car_id] = !RopesStart[MainScript.curr_car_id];
		RopesActivate[MainScript.curr_car_id] = !RopesActivate[MainScript.curr_car_id];
		
		// Turning off detaches the rope through ActivateOtherScript; turning on asks the player to
		// pick a tree.
		if(RopesActivate[MainScript.curr_car_id] != true){
			ActivateOtherScript(MainScript.curr_car_id);
			GameObject.Find ("RopeButton").GetComponent<Button>().image.sprite = Rope[0];
		}else{
			GameObject.Find ("RopeButton").GetComponent<Button>().image.sprite = Rope[1];
			AndroidToast.ShowToastNotification("" + Lang.mess["select_tree"]);
			if(Settings.log) Debug.Log ("Выберите дерево");
		}
	}
	
		
	public void ActivateOtherScript (int car_id){
		RopesStart[car_id] = false;
		RopesActivate[car_id] = false;

		if(RopesActivate[car_id] != true){
			RopesObjs[car_id].GetComponent<Rope>().Activate(null, null, false);
		}
	}
	
	
	void  Update (){
		// The delay counts only while ls_rope is set; ActivateRope fires on the first frame past
		// 0.1 s.
		if(ls_rope)ls_int += Time.deltaTime;
		if(ls_int > 0.1F && ls_rope){
			ls_int = 0;
			ls_rope = false;
			ActivateRope();
		}
		
		if(RopesStart[MainScript.curr_car_id] == true){
			// The && binds first, so a finished first touch or a left mouse release triggers; the
			// mouse position wins when both happen.
			if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0)){		
			if(Input.GetMouseButtonUp(0)){
					ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				}else{
					ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
				}
				
				if (Physics.Raycast(ray,out hit)){

					if (hit.transform.gameObject.tag == "Tree" || 
					hit.transform.gameObject.tag == "CarMP" ||
				    hit.transform.gameObject.tag == "ColliderCar") {
						
						if (hit.transform.name != MainScript.curr_car.name) {
							
							dlina = Vector3.Distance(MainScript.curr_car.transform.position, hit.transform.position); 	//Расчитываем лину лебедки
							dlina_save = int.Parse(MainScript.jsonCars["cars"]["" + GameObject.Find("MAIN").GetComponent<MainScript>().SelectCars[MainScript.curr_car_id]]["rope"].ToString().Replace("\"", ""));	//Записываем динну
							if(premium == true)dlina_save += 5;
							// Example: rope level 2 with premium gives 7, so targets closer than
							// 59.5 are accepted.
							if (dlina < dlina_save * 8.5F) { //Если достаточно лины лебедки
								tree = hit.transform.gameObject;								//Записываем активный объект
								
								//Высчитываем вертикальный трос
								if(Vector3.Distance(GameObject.Find(MainScript.curr_car.name + "/body/Others/RopePoints/RopeFront").transform.position, hit.transform.position) 
									< Vector3.Distance(GameObject.Find(MainScript.curr_car.name + "/body/Others/RopePoints/RopeRear").transform.position, hit.transform.position))
								{OtkydaObj = GameObject.Find(MainScript.curr_car.name + "/body/Others/RopePoints/RopeFront");
								}else{OtkydaObj = GameObject.Find(MainScript.curr_car.name + "/body/Others/RopePoints/RopeRear");}
								
								// A tree is tied at its own origin; a CarMP target is tied at
								// whichever of its front or rear rope points lies closer to the
								// chosen point on this car.
								KydaObj = tree;
								//Если лебедку присоеденили к другой машине
								if (hit.transform.tag == "CarMP") {
									if(Vector3.Distance(GameObject.Find(hit.transform.gameObject.name + "/body/Others/RopePoints/RopeFront").transform.position, OtkydaObj.transform.position) 
										< Vector3.Distance(GameObject.Find(hit.transform.gameObject.name + "/body/Others/RopePoints/RopeRear").transform.position, OtkydaObj.transform.position))
									{KydaObj = hit.transform.Find("body/Others/RopePoints/RopeFront").gameObject;
									}else{KydaObj = hit.transform.Find("body/Others/RopePoints/RopeRear").gameObject;}
								}
								
								
								//Подготавливаем лебедку
								if (tree != null) {
									// Selection stops so later taps do not retarget, while
									// RopesActivate stays true so the next button press detaches.
									RopesStart[MainScript.curr_car_id]=false;
									RopesObjs[MainScript.curr_car_id].GetComponent<Rope>().Activate(OtkydaObj,KydaObj, true);
								}
							}else{
								// Out of reach: only a toast is shown, and selection stays on for
								// another tap.
								AndroidToast.ShowToastNotification("" + Lang.mess["none_lenght"]);
								if(Settings.log) Debug.Log ("Не хватает длины лебедки");
							}
						} else {
						}
					}
				}
			}
		}
	}
}
