/*
 * Shows or hides a car's portable fuel bank: Active switches its FuelStats display and charging
 * collider, and Check switches the shared fuel button.
 */
using UnityEngine;

public class FuelBankPortable : MonoBehaviour
{
	public GameObject FuelCollider;
	public bool fuel;

	void Start()
	{

	}

	public void Check(bool active)
	{
		MainScript.FuelButton.SetActive(active);
	}

	void EnableOneStart(bool _fuel)
	{
		fuel = _fuel;
	}

	public void Active(bool active)
	{
		gameObject.transform.parent.Find("FuelBankPortable/FuelStats").gameObject.SetActive(active);
		FuelCollider.SetActive(active);
	}

	void Update()
	{
		
	}
}
