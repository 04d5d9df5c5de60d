/*
 * Draws a line between the "mirror" points of the two wheels on one axle. Start picks the pair
 * from the parent wheel's name, and Update moves the LineRenderer's two ends to those points every
 * frame.
 */
using UnityEngine;

public class Mosts : MonoBehaviour {

	private LineRenderer LineMost;
	private Transform[] PointsWheels = new Transform[2];

	void Start()
	{
		// A left wheel pairs with the next-numbered right wheel, e.g. WheelRL-4 with WheelRR-5;
		// any other parent name leaves both points unset.
		if(gameObject.transform.parent.name == "WheelFL-0"){
			PointsWheels[0] = gameObject.transform.parent.transform.parent.transform.Find ("WheelFL-0/mirror");
			PointsWheels[1] = gameObject.transform.parent.transform.parent.transform.Find ("WheelFR-1/mirror");
		}
		if(gameObject.transform.parent.name == "WheelRL-2"){
			PointsWheels[0] = gameObject.transform.parent.transform.parent.transform.Find ("WheelRL-2/mirror");
			PointsWheels[1] = gameObject.transform.parent.transform.parent.transform.Find ("WheelRR-3/mirror");
		}
		if(gameObject.transform.parent.name == "WheelRL-4"){
			PointsWheels[0] = gameObject.transform.parent.transform.parent.transform.Find ("WheelRL-4/mirror");
			PointsWheels[1] = gameObject.transform.parent.transform.parent.transform.Find ("WheelRR-5/mirror");
		}
		if(gameObject.transform.parent.name == "WheelRL-6"){
			PointsWheels[0] = gameObject.transform.parent.transform.parent.transform.Find ("WheelRL-6/mirror");
			PointsWheels[1] = gameObject.transform.parent.transform.parent.transform.Find ("WheelRR-7/mirror");
		}
		if(gameObject.transform.parent.name == "WheelRL-8"){
			PointsWheels[0] = gameObject.transform.parent.transform.parent.transform.Find ("WheelRL-8/mirror");
			PointsWheels[1] = gameObject.transform.parent.transform.parent.transform.Find ("WheelRR-9/mirror");
		}
		LineMost = GetComponent<LineRenderer> ();
	}

	void  Update ()
	{
		// Positions are refreshed every frame so the line follows the wheels.
		LineMost.SetPosition (0, PointsWheels[0].position);
		LineMost.SetPosition (1, PointsWheels[1].position);
	}
}
