using UnityEngine;

//Стрелка заданий: показывает направление на конечную точку миссии текущей машины
public class Arrow : MonoBehaviour
{
	bool arrow_enable;

	//Показать или скрыть стрелку (сам объект "Arrow" остаётся активным, чтобы его находил GameObject.Find)
	public void ArrowEnable(bool enable)
	{
		arrow_enable = enable;
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(enable);
		}
	}

	void Update()
	{
		if (arrow_enable && Missions.end_Transform[MainScript.curr_car_id])
		{
			Vector3 end = Missions.end_Transform[MainScript.curr_car_id].position;
			end.y = transform.position.y;
			transform.LookAt(end);
		}
	}
}
