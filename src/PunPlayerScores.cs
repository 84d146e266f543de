/*
 * Keeps each player's score as an int under the "score" key of that player's custom properties, so
 * it is synced with the rest of the properties. SetScore writes a value outright, AddScore reads
 * the current value through GetScore and writes back the sum, and GetScore treats a missing key as
 * 0.
 */
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Defines a key for player's score and extends the PhotonPlayer class by methods to easily set, get and increase the score.
/// </summary>
public class PunPlayerScores : MonoBehaviour
{
    public const string PlayerScoreProp = "score";
}


/// <summary>
/// Extension to PhotonPlayer class to make it easier to set, get and increase the score.
/// </summary>
public static class ScoreExtensions
{
    public static void SetScore(this PhotonPlayer player, int newScore)
    {
        Hashtable score = new Hashtable();  // using PUN's implementation of Hashtable
        score[PunPlayerScores.PlayerScoreProp] = newScore;

        player.SetCustomProperties(score);  // this locally sets the score and will sync it in-game asap.
    }

    public static void AddScore(this PhotonPlayer player, int scoreToAddToCurrent)
    {
        int current = player.GetScore();
        current = current + scoreToAddToCurrent;

        Hashtable score = new Hashtable();  // using PUN's implementation of Hashtable
        score[PunPlayerScores.PlayerScoreProp] = current;
        player.SetCustomProperties(score);  // this locally sets the score and will sync it in-game asap.
    }

    public static int GetScore(this PhotonPlayer player)
    {
        object score;
        if (player.customProperties.TryGetValue(PunPlayerScores.PlayerScoreProp, out score))
        {
            // The cast unboxes, so the stored value must be a boxed int, which is what SetScore
            // and AddScore store.
            return (int) score;
        }

        return 0;
    }
}
