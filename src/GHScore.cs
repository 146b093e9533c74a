/*
 * Holds one leaderboard entry as settable properties, which GHPlatform fills when loading scores;
 * the formatted value is the plain number, so 12500 gives "12500".
 */
#region

using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

#endregion

public class GHScore  : IScore {
	
    #region IScore implementation

    void IScore.ReportScore(System.Action<bool> callback) {
		
    }

    public string leaderboardID{get;set;}

    public long value{get;set;}

    public string formattedValue{
        get{
            return value.ToString();
        }
    }

    public string userID{get;set;}

    public DateTime date { get; set;}

    public int rank{ get; set; }

    #endregion
}
