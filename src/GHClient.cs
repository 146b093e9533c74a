/*
 * Joins a server by address using NetConstants' port and password.
 */
using UnityEngine;

public class GHClient : MonoBehaviour {
    public static void ConnectToServer(string ipAddress)
    {
        Network.Connect(ipAddress, NetConstants.networkingPort, NetConstants.networkingPassword);
    }
}
