/*
 * Labels another player's car with that player's Photon nickname, in green for premium players,
 * and keeps the label turned toward the main camera. Outside multiplayer, or on the local player's
 * car, the label object is destroyed.
 */
using UnityEngine;

public class RotateNick : MonoBehaviour { 
    GameObject Camera3D;
    bool premium, change = true;
    // Use this for initialization
    void Start () {
        Camera3D = GameObject.FindWithTag("MainCamera");
        if (!PlayerPrefs.HasKey("multiplayer"))
            Destroy(this.gameObject);
        else
        {
            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
                // The car's PhotonView owner is matched to a player ID to find whose name and
                // premium flag to show.
                if (transform.parent.parent.GetComponent<ControllerMP>()._StateMP == StateMP.OtherPlayer)
                {
                    if (transform.parent.parent.GetComponent<PhotonView>().ownerId == PhotonNetwork.playerList[i].ID)
                    {
                        if ((int)PhotonNetwork.playerList[i].customProperties["premium"] == 1)
                            premium = true;
                        else
                            premium = false;
                        ChangeNick(PhotonNetwork.playerList[i].name);

                    }
                }
                else
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }
    public void ChangeNick(string nickname)
    {
        gameObject.GetComponentInChildren<TextMesh>().text = "" + nickname;
        if (premium)
            gameObject.GetComponentInChildren<TextMesh>().color = new Color32(19, 255, 0, 255);
    }
    // Update is called once per frame
    void Update () {
        // LookAt points the label's forward axis at the camera every frame.
        gameObject.transform.LookAt(Camera3D.transform);
    }
}
