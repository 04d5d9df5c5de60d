using UnityEngine;
using UnityEngine.UI;
using EVP;

//Экранное управление машиной (на MAIN): пауза, ручник, отпускание газа и руля, кнопка привода
public class ControlMobileUI : MonoBehaviour
{
	public static bool pause_bool;
	public static bool handbrakeInputUI; //ручник, который держит кнопка

	public GameObject PauseWindow; //окно паузы (с картой)
	public Text WDText; //текст на кнопке привода

	void Awake()
	{
		pause_bool = false;
		handbrakeInputUI = false;
	}

	void Start()
	{
		if (MainScript.curr_car) LoadWD("load");
	}

	//Пауза: вкл/выкл
	public void Pause()
	{
		pause_bool = !pause_bool;
		Time.timeScale = pause_bool ? 0 : 1;
		if (PauseWindow) PauseWindow.SetActive(pause_bool);

		//карта в паузе
		if (pause_bool && GameObject.Find("MAIN/minimap")) GameObject.Find("MAIN/minimap").GetComponent<ls_minimap>().LoadPlayers();
	}

	//Ручник: вкл/выкл
	public void Handbrake()
	{
		handbrakeInputUI = !handbrakeInputUI;
		LoadHandbrake();
	}

	//Ручник кнопки - на машину, в которую только что сели
	public void LoadHandbrake()
	{
		VehicleController car = CurrCar();
		if (car) car.handbrakeInput = handbrakeInputUI ? 1 : 0;
	}

	public void ThrottleDisable()
	{
		VehicleController car = CurrCar();
		if (car) car.throttleInput = 0;
	}

	public void SteerDisable()
	{
		VehicleController car = CurrCar();
		if (car) car.steerInput = 0;
	}

	//Сброс того, что держат кнопки, при выходе из машины
	public static void ResetVars(TypeCar type)
	{
		if (type == TypeCar.Car) handbrakeInputUI = false;
	}

	//Приводы текущей машины на кнопке привода
	public void LoadWD(string action)
	{
		if (WDText) WDText.text = string.Join("/", Settings.InfoCars("WD"));
	}

	VehicleController CurrCar()
	{
		if (MainScript.curr_car == null) return null;
		return MainScript.curr_car.GetComponent<VehicleController>();
	}
}
