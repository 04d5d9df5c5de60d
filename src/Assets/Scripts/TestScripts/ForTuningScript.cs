/*
 * Shows the assigned portable fuel bank at start and sets its fuel flag to true.
 */
using UnityEngine;

public class ForTuningScript : MonoBehaviour
{
	public GameObject PortableFuelBank;

	void Start()
	{
		PortableFuelBank.SetActive(true);
		PortableFuelBank.GetComponent<FuelBankPortable>().fuel = true;
	}

	void Update()
	{
		
	}
}
