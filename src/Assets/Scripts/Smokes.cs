using UnityEngine;

public class Smokes : MonoBehaviour {
	
	private GameObject[] SmokesArr = new GameObject[2];

	void Start () {
	
	}
	//Установка массива дыма для дрифта (Остальные отключаются)
	public void Set (string car_name, int id_car){
		SmokesArr[id_car] = GameObject.Find(car_name + "/body/Others/Smoke");
		SmokesArr[id_car].SetActive(false);
	}
	//Активировать дым для машины
	public void EnableSmoke (int id_car){
		for (int i = 0; i < SmokesArr.Length; i++) {     
			if(SmokesArr[i] != null) SmokesArr[i].SetActive(false);
		}
		SmokesArr[id_car].SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
