/*
 * Applies stored player settings when the scene loads and answers drive-mode queries. Awake first
 * removes downfall objects for sunny weather, but only when the game flag is set. It then parses
 * the Settings JSON from PlayerPrefs, pauses audio if volume is off, sets fixed tuning limits and
 * turns logging off. Start maps the texture quality read from MainScript.jsonSettings to Unity's
 * texture limit. InfoCars is static and lists the drive modes of the current car.
 */
using UnityEngine;

public class Settings : MonoBehaviour {
    
	/// <summary>
	/// True until the first Awake finishes, then false.
	/// </summary>
	public static bool log = true;
    public bool game;
    
	//Max level
	public static int max_type_car;
	public static int max_wheel_car;
	public static int max_tuning_car;
	public static int max_height_car;
	public static int min_value;
	public static int min_height_car;

	public static string weater = "";
	
	public static JSONObject jsonSettings;


	void Awake () {
		if(game == true){
			// Only "sun" changes anything: downfall entries 1 and 2 on MAIN are destroyed; any
			// other value keeps them all.
			weater = PlayerPrefs.GetString("weather_map");
			switch(weater){
				case "sun":
                Destroy(GameObject.Find("MAIN").GetComponent<MainScript>().DownfallGameObject[1]);
                Destroy(GameObject.Find("MAIN").GetComponent<MainScript>().DownfallGameObject[2]);
				break;
				
			}
		}
		
		
		
		// Parsed into this class's static field, while Start reads MainScript.jsonSettings
		// instead.
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);
		
		// Отключаем звуки
		if(bool.Parse(jsonSettings["settings"]["game"]["volume"].ToString().Replace("\"",""))){
			AudioListener.pause = (false);
		}else{
			AudioListener.pause = (true);
		}
		
		
		
		//Max level
		min_value = 0;
		// Upgrade caps shared statically; height runs from -5 to 5.
		max_type_car = 9;
		max_wheel_car = 5;
		max_tuning_car = 5;
		
		//Max height
		max_height_car = 5;
		min_height_car = -5;
		
		log = false;
	}
	
	
	// Use this for initialization
	void Start () {
        if (GameObject.Find("MAIN").GetComponent<MainScript>())
        {
            //Количество травы
            string count_grass = MainScript.jsonSettings["settings"]["game"]["count_grass"].ToString().Replace("\"", "");
            switch (count_grass)
            {
                case "low":
                    break;
                case "medium":
                    break;
                case "high":
                    break;

            }
            //Количество животных
            string count_animals = MainScript.jsonSettings["settings"]["game"]["count_animals"].ToString().Replace("\"", "");
            switch (count_animals)
            {
                case "low":
                    break;
                case "medium":
                    break;
                case "high":
                    break;

            }

            //Качество текстур
            int quality_texture = int.Parse(MainScript.jsonSettings["settings"]["game"]["quality_texture"].ToString().Replace("\"", ""));
            // Quality 5 down to 0 maps to limit 0 up to 5, so each lower step halves texture
            // resolution once more; values outside 0 to 5 keep the current limit.
            switch (quality_texture)
            {
                case 5:
                    QualitySettings.masterTextureLimit = 0;
                    break;
                case 4:
                    QualitySettings.masterTextureLimit = 1;
                    break;
                case 3:
                    QualitySettings.masterTextureLimit = 2;
                    break;
                case 2:
                    QualitySettings.masterTextureLimit = 3;
                    break;
                case 1:
                    QualitySettings.masterTextureLimit = 4;
                    break;
                case 0:
                    QualitySettings.masterTextureLimit = 5;
                    break;

            }
        }
    }

    /// <summary>
    /// Only the "WD" action fills the array; any other action returns an empty array.
    /// </summary>
    public static string[] InfoCars (string action){
		string[] txt = new string[] {};

		// Listed cars offer RWD and AWD, MTZ80 only RWD, and any unlisted name only AWD; for
		// example NIVA yields two entries.
		switch (MainScript.curr_car.name){
		case "UAZ469":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "NIVA":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "UAZ452d":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "GAZ66":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "ZIL":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "ZIL130":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "KAMAZ":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "TIGER":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "PAZ":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "URAL":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "MAZ509":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "KAMAZ6520":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "ZIL4545":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		case "TATRA813":
			if(action == "WD"){
				txt = new string[2];
				txt[0] = "RWD";
				txt[1] = "AWD";
			}
			break;
		//MTZ80 - без полного привода
		case "MTZ80":
			if (action == "WD") {
				txt = new string[1];
				txt[0] = "RWD";
			}
			break;
		//По умолчанию - полный привод
		default:
			if(action == "WD"){
				txt = new string[1];
				txt[0] = "AWD";
			}
			break;
		}
		return txt;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
