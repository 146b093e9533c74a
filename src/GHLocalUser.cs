/*
 * Represents the player for Unity's social API. The name and ID are fixed at construction, and the
 * authenticated flag stays false until Authenticate routes through Social.Active and the reply
 * comes back.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

public class GHLocalUser : ILocalUser
{
	protected string _userName = "Player 1";
	protected string _userID = "1";

	protected bool _authenticated = false;
	protected bool _underage = false;

	/// <summary>
	/// Every instance carries the name and ID it was given, replacing the field defaults;
	/// GHPlatform passes a stored name and the device identifier.
	/// </summary>
	public GHLocalUser(string userName, string id)
	{
		_userName = userName;
		_userID = id;
		_authenticated = false;
	}
	
	string IUserProfile.id 
	{
		get{ return _userID; }
	}

	protected System.Action<bool> authCallback;
	private void userAuthenticationCallback(bool successful)
	{
		Debug.Log ("User " + _userName + " authenticated.");
		_authenticated = successful;		
		authCallback(successful);
	}
	
	public void Authenticate (System.Action<bool> callback) {
		// This is stored before the platform call because the active platform may answer
		// synchronously; GHPlatform does, invoking userAuthenticationCallback with true before
		// Authenticate returns.
		authCallback = callback;
		Social.Active.Authenticate(this, userAuthenticationCallback);
	}
	
	public void LoadFriends (System.Action<bool> callback) {
		throw new System.NotImplementedException();
	}
	
	public IUserProfile[] friends { 
        get { 
        	throw new System.NotImplementedException();
        } 
    }
	
	public bool authenticated { 
        get { 
            return _authenticated;
        } 
    }

	public bool underage {
        get{ return _underage; }
    }

    public string userName {
        get{ return _userName; }
    }

    public string userID{
        get{ return _userID; }
    }

    public bool isFriend { 
        get { 
            throw new System.NotImplementedException();
        } 
    }

    public UserState state { 
        get { 
            throw new System.NotImplementedException();
        } 
    }

    public Texture2D image { 
        get { 
            throw new System.NotImplementedException();
        } 
    }
	

}
