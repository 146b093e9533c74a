/*
 * Starts a network server for up to 32 connections, using NAT punchthrough only without a public
 * address, then lists it on the master server.
 */
#region

using UnityEngine;

#endregion

public class GHServer : MonoBehaviour {
    public static void LaunchServer(string gameName) {
        var useNat = !Network.HavePublicAddress();
        Network.InitializeServer(32, NetConstants.networkingPort, useNat);
        MasterServer.RegisterHost(NetConstants.gameTypeName, gameName, "Open");
    }
}
