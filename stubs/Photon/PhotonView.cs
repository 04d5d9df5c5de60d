// Stand-in for Photon PUN's PhotonView, Photon.MonoBehaviour and the PunRPC attribute (RPCs run in process, see PhotonCloud).
using System;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return PhotonView.Get(this); } }
		public PhotonView networkView { get { return photonView; } }
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPCAttribute : Attribute
{
}

public class PhotonView : Photon.MonoBehaviour
{
	public int ownerId;	// 0: a scene object (the master client's)

	public bool isMine { get { return ownerId == PhotonNetwork.player.ID || (ownerId == 0 && PhotonNetwork.isMasterClient); } }

	public static PhotonView Get(Component component)
	{
		return component.GetComponent<PhotonView>();
	}

	public static PhotonView Get(GameObject gameObj)
	{
		return gameObj.GetComponent<PhotonView>();
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonCloud.Rpc(this, methodName, target, parameters);
	}
}
