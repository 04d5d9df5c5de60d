using UnityEngine;

//Виды камеры: 0 - за машиной, 1 и 2 - из кабины (точки "body/Cameras" машины, по порядку)
public class CarCamerasController : MonoBehaviour
{
	public int view; //вид, который сохраняется для следующей машины
	public float distance = 6f;
	public float height = 2.5f;

	public void SetCamera(int view_i, Transform target, bool keep)
	{
		if (keep) view = view_i;

		CarCameras cameras = GetComponent<CarCameras>();
		Transform points = target.Find("body/Cameras");
		if (view_i > 0 && points && points.childCount >= view_i)
		{
			cameras.target = points.GetChild(view_i - 1);
			cameras.distance = 0;
			cameras.height = 0;
		}
		else
		{
			view_i = 0;
			cameras.target = target;
			cameras.distance = distance;
			cameras.height = height;
		}

		//руки в кабине, водитель снаружи
		foreach (HandsGroup hands in FindObjectsOfType<HandsGroup>())
		{
			hands.LoadHand(view_i);
		}
	}

	//Новая машина - тот же вид
	public void LoadCamera(Transform target)
	{
		SetCamera(view, target, true);
	}
}
