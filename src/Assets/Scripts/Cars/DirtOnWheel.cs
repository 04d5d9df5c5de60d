using UnityEngine;

//Грязь на колёсах (на объекте "Wheels" машины)
public class DirtOnWheel : MonoBehaviour
{
	public GameObject[] Dirt = new GameObject[0]; //грязь, видимая на колёсах

	//Убрать (true) или показать (false) всю грязь
	public void DisableAllDirt(bool disable)
	{
		// Null or destroyed entries are skipped, so the array may have gaps.
		for (int i = 0; i < Dirt.Length; i++)
		{
			if (Dirt[i]) Dirt[i].SetActive(!disable);
		}
	}
}
