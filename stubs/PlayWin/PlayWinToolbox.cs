// Stand-in for the PlayWin toolbox (the play service connector) on the object beside JSUseExample:
// connecting answers PlayerConnectd, disconnecting answers PlayerDisconected, to that object.
using UnityEngine;

public class PlayWinToolbox : MonoBehaviour
{
	public bool connected;

	public void ConnectToPlaySertivce()
	{
		connected = true;
		SendMessage("PlayerConnectd", SendMessageOptions.DontRequireReceiver);
	}

	public void DisconnectFromPlayService()
	{
		connected = false;
		SendMessage("PlayerDisconected", SendMessageOptions.DontRequireReceiver);
	}
}
