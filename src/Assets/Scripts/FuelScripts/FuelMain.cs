/*
 * Opens or closes the current car's portable fuel bank and swaps the FuelOpenButton sprite to
 * match.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelMain : MonoBehaviour
{
	bool open;
	public Sprite[] Benz = new Sprite[2];

	void Start()
	{
		
	}
	
	/// <summary>
	/// A param of -1 toggles, 0 forces closed and 1 forces open. Benz[1] is the open sprite and
	/// Benz[0] the closed one. The current car must have a FuelBankPortable child.
	/// </summary>
	public void Open(int param = -1)
	{
		open = !open;
		if (param == 0) open = false;
		else if(param == 1) open = true;

		if (open)
		{
			GameObject.Find("FuelOpenButton").GetComponent<Button>().image.sprite = Benz[1];
			GameObject.Find(string.Empty+MainScript.curr_car.name + "/FuelBankPortable").GetComponent<FuelBankPortable>().Active(true);
		}
		else
		{
			GameObject.Find("FuelOpenButton").GetComponent<Button>().image.sprite = Benz[0];
			GameObject.Find(string.Empty+MainScript.curr_car.name + "/FuelBankPortable").GetComponent<FuelBankPortable>().Active(false);
		}
		
	}
	
	void Update()
	{
		
	}
}
