/*
 * Pulls a car toward a target with a winch rope. Activate sets or clears the winch point and
 * target. Update draws the rope, moves and turns the car toward the target while it is more than 5
 * units away, and breaks the rope when it gets too long. ls_throt is static, so all Rope objects
 * share one throttle value.
 */
using UnityEngine;

public class Rope : MonoBehaviour {
    GameObject tree, car, lebedka;
    public static float ls_throt = 0; 
    bool RopeActivate;
    float dlina=0,ls_dlinamax,tempdl;
    float maxVelocity=1;
    float speed_rotation=2;
    float speedn=0.02f;

    void Start()
    {
        // Rope 1 is removed when there is only one car; otherwise the object's name must be a
        // numeric index into MainScript.Cars.
        if (MainScript.curr_count_car == 1 && gameObject.name == "1")
            Destroy(gameObject);
        else
            car = GameObject.Find("MAIN").GetComponent<MainScript>().Cars[int.Parse(this.gameObject.name)];
    }
    public void Activate (GameObject OtkydaObj, GameObject KydaObj, bool active)
    {
        RopeActivate = active;
        lebedka = OtkydaObj;
        tree = KydaObj;
        // Deactivating collapses both line points to the origin and stops the car, so no rope is
        // drawn and no pull speed remains.
        if (!active)
        {
            gameObject.GetComponent<LineRenderer>().SetPosition(0, new Vector3 (0,0,0));
            gameObject.GetComponent<LineRenderer>().SetPosition(1, new Vector3(0, 0, 0));
            dlina = 0;
            tree = null;
        ls_throt = 0;
            car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
    // Update is called once per frame
    void Update () {
        if (RopeActivate)
        {

            gameObject.GetComponent<LineRenderer>().SetPosition(0, lebedka.transform.position);
            // A destroyed target compares as null in Unity, which deactivates the rope and ends
            // this frame's update.
            if (tree)
                gameObject.GetComponent<LineRenderer>().SetPosition(1, new Vector3(tree.transform.position.x, tree.transform.position.y, tree.transform.position.z));
            else
            {
                Activate(null, null, false);
                return;
            }

            dlina = Vector3.Distance(car.transform.position, tree.transform.position);

            if (dlina > 5f)
            {
                // A rear winch turns the car away from the target and reverses it at -0.125
                // throttle; other winches face the target and drive forward at 0.125.
                if (lebedka.name == "RopeRear")
                {
                    Vector3 motion = car.transform.position - tree.transform.position;
                    Quaternion rotation = Quaternion.LookRotation(motion);
                    ls_throt = -0.125f;
                    // Translating by the gap times deltaTime / 5 moves the car a fifth of the
                    // distance per second, e.g. 4 units/s at 20 units; the rotation slerps toward
                    // its facing by deltaTime * 2 per frame.
                    car.transform.Translate(-1 * motion * Time.deltaTime / 5, Space.World);
                    car.GetComponent<Rigidbody>().rotation = Quaternion.Slerp(car.transform.rotation, rotation, Time.deltaTime*speed_rotation);
                    car.GetComponent<EVP.VehicleController>().throttleInput = ls_throt;

                    EVP.WheelData[] struc = car.GetComponent<EVP.VehicleController>().wheelData;
                    int colvo = 0;
                    for (int i = 0; i < struc.Length; i++)
                    {
                        if (struc[i].grounded)
                            colvo++;
                    }
                    // Speed above 1.5 with every wheel grounded is cut to zero, so the translation
                    // sets the pace; with no wheel data, 0 equals 0 and the check passes.
                    if (car.GetComponent<Rigidbody>().velocity.magnitude > 1.5f && colvo == struc.Length)
                    {
                        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }
                }
                else
                {
                    Vector3 motion = tree.transform.position - car.transform.position;
                    Quaternion rotation = Quaternion.LookRotation(motion);
                    ls_throt = 0.125f;
                    car.transform.Translate(motion * Time.deltaTime / 5, Space.World);
                    car.GetComponent<Rigidbody>().rotation = Quaternion.Slerp(car.transform.rotation, rotation, Time.deltaTime*speed_rotation);
                    car.GetComponent<EVP.VehicleController>().throttleInput = ls_throt;

                    EVP.WheelData[] struc = car.GetComponent<EVP.VehicleController>().wheelData;
                    int colvo = 0;
                    for (int i = 0; i < struc.Length; i++)
                    {
                        if (struc[i].grounded)
                            colvo++;
                    }

                    if (car.GetComponent<Rigidbody>().velocity.magnitude > 1.5f && colvo == struc.Length)
                    {
                        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }


                }
            }

            else
            {
                // Within 5 units the rope holds the car without pulling.
                ls_throt = 0f;
            }
            // The rope breaks beyond ten times Ropes.dlina_save, e.g. 30 units when it is 3; this
            // clears the pull and calls Ropes.Activate.
            if (dlina > Ropes.dlina_save * 10)
            {
                AndroidToast.ShowToastNotification(""+Lang.mess["none_lenght2"]);
                if(Settings.log)
                    Debug.Log("лебедка оборвалась из за недостаточной длинны");
                ls_throt = 0;
                RopeActivate = false;
                GameObject.Find("Ropes").GetComponent<Ropes>().Activate();
            }

        }
    }
}
