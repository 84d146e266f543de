/*
 * Stores a player's team as a byte under the "team" custom property and reads it back as a
 * PunTeams.Team. GetTeam works on any player. SetTeam reads and writes the local
 * PhotonNetwork.player, and only sends properties when the team changes.
 */
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;


/// <summary>Extensions for VS teams so they are easier to use.</summary>
/// <remarks>
/// These are supposed to be temporary and should be replaced once the SDK includes more
/// "official" features for teams.
/// </remarks>
public static class TeamExtensions
{
    /// <summary>Getter for teams by player.</summary>
    public static PunTeams.Team GetTeam(this PhotonPlayer player)
    {
        object teamId;
        if (player.customProperties.TryGetValue("team", out teamId))
        {
            // The value is unboxed as a byte, matching what SetTeam stores, and then converted to
            // the enum; a missing key gives Team.none.
            return (PunTeams.Team)(byte)teamId;
        }

        return PunTeams.Team.none;
    }

    /// <summary>Setter for teams that makes it easier to join them.</summary>
    public static void SetTeam(this PhotonPlayer player, PunTeams.Team team)
    {
        // Being not connected and ready only logs a warning; execution continues and the property
        // is still set below.
        if (!PhotonNetwork.connectedAndReady)
        {
            Debug.LogWarning("JoinTeam was called in state: " + PhotonNetwork.connectionStateDetailed + ". Not connectedAndReady.");
        }

        PunTeams.Team currentTeam = PhotonNetwork.player.GetTeam();
        // Setting the team the player already has sends nothing.
        if (currentTeam != team)
        {
            // we join a new team by setting "our" player's properties
            PhotonPlayer pp = PhotonNetwork.player;
            Hashtable props = new Hashtable();
            props.Add("team", (byte)team);
            pp.SetCustomProperties(props);  // this syncs the team
        }
    }
}
