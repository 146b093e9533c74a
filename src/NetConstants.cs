/*
 * Shared networking settings as public static fields; GHServer reads the port and the game type
 * name from them when it launches a server.
 */
#region

using UnityEngine;

#endregion

public class NetConstants : MonoBehaviour {
	public static string networkingPassword = "YOUR_NETWORKING_PASSWORD";
	public static int networkingPort = 8156;
	public static int localPlayerGroup = 1;
    public static int networkPlayerGroup = 2;
	public static string gameTypeName = "com.minolio.boxing-test.23048q2840";
}
