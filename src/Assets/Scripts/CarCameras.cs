using UnityEngine;

//Камера машины: каждый кадр следует за target (сзади и выше; при distance 0 - в самой точке, как в кабине)
public class CarCameras : MonoBehaviour
{
	public Transform target;
	public float distance = 6f;
	public float height = 2.5f;

	void Update()
	{
		if (target == null) return;

		transform.position = target.position - target.forward * distance + Vector3.up * height;
		if (distance > 0) transform.LookAt(target.position);
		else transform.rotation = target.rotation;
	}
}
