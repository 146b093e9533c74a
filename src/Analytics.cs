using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends Google Analytics hits as direct GET requests to the __utm.gif endpoint, carrying visit
/// data normally held in cookies.
/// </summary>
public class Analytics : MonoBehaviour
{
	public string uacode = "UA-XXXXXXXX-1";
	
	public string domain = "mydomain.com";
	
	public string applicationName = "MyGame";
	
	public string applicationVersion = "1.0";
	
	private int cookieId;
	
	private int sessionStart;
	
	private int lastUpdate;
	
	private int visits;
	
	private int siteId;
	
	private int lastSessionStart;
	
	private int firstSessionStart;
	
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		// When analytics is disabled, no ids are set and no launch page is logged.
		if (PlayerPrefs.GetString("AnalyticsEnabled", "true") == "false")
		{
			return;
		}
		// String.GetHashCode may differ between runtimes, so siteId is only stable for one runtime
		// build.
		siteId = this.domain.GetHashCode();
		cookieId = PlayerPrefs.GetInt("cookieId", -1);
		// -1 marks a first launch; a fresh random id is saved along with the first-session time.
		if (cookieId < 0)
		{
			cookieId = this.RandomID();
			PlayerPrefs.SetInt("cookieId", cookieId);
			PlayerPrefs.SetInt("firstSessionStart", this.Epoch());
		}
		firstSessionStart = PlayerPrefs.GetInt("firstSessionStart", this.Epoch());
		lastSessionStart = PlayerPrefs.GetInt("lastSessionStart", this.Epoch());
		visits = PlayerPrefs.GetInt("visits", 1);
		sessionStart = this.Epoch();
		// Saves this session's start and a higher visit count for the next launch, after the
		// previous values are read.
		PlayerPrefs.SetInt("lastSessionStart", sessionStart);
		PlayerPrefs.SetInt("visits", visits + 1);
		LogPage(string.Empty);
	}
	
	public void LogPage(string action)
	{
		this.LogEvent(action, string.Empty, 0);
	}
	
	public void LogEvent(string action, string opt_label, int opt_value)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		string str = applicationName + "-" + GLO.VERSION;
		dictionary["utmje"] = "0";
		dictionary["utmcs"] = "-";
		dictionary["utmfl"] = "-";
		dictionary["utmcr"] = "1";
		dictionary["utmwv"] = "4.6.5";
		dictionary["utmac"] = this.uacode;
		dictionary["utmdt"] = WWW.EscapeURL(this.applicationName);
		dictionary["utmhn"] = WWW.EscapeURL(this.domain);
		int num = this.RandomID();
		dictionary["utmn"] = num.ToString();
		dictionary["utmsc"] = WWW.EscapeURL("24-bit");
		dictionary["utmsr"] = string.Format("{0}x{1}", Screen.width, Screen.height);
		dictionary["utmul"] = "en";
		dictionary["utmp"] = WWW.EscapeURL("Analytics-" + this.applicationName);
		// The __utma value packs site, visitor, first, previous and current session times and
		// visit count, joined by dots.
		string text = string.Format("__utma={0}.{1}.{2}.{3}.{4}.{5};", new object[]
		                            {
			this.siteId,
			this.cookieId,
			this.firstSessionStart,
			this.lastSessionStart,
			this.sessionStart,
			this.visits
		});
		string text2 = string.Format("__utmb={0};", this.siteId);
		string text3 = string.Format("__utmc={0};", this.siteId);
		string text4 = string.Format("__utmz={0}.{1}.{2}.1.utmccn=(direct)|utmcsr=(direct)|utmcmd=(none);", this.siteId, this.Epoch(), this.visits);
		dictionary["utmcc"] = WWW.EscapeURL(string.Format("{0}+{1}+{2}+{3}", new object[]
		                                                  {
			text,
			text2,
			text3,
			text4
		}));
		// An event is sent only with a non-empty action. Example: action "Quit", label "Menu",
		// value 3 gives 5(MyGame-ver*Quit*Menu)(3). An empty action sends a plain page view.
		if (str.Length > 0 && action.Length > 0)
		{
			string text5 = "5(" + str + "*" + action;
			if (opt_label.Length > 0)
			{
				text5 = text5 + "*" + opt_label + ")(" + opt_value.ToString() + ")";
			}
			else
			{
				text5 += ")";
			}
			dictionary["utme"] = text5;
			dictionary["utmt"] = "event";
		}
		string text6 = "http://www.google-analytics.com/__utm.gif?";
		foreach (KeyValuePair<string, string> current in dictionary)
		{
			text6 += string.Format("{0}={1}&", current.Key, current.Value);
		}
		// Removes the trailing '&' left by the loop.
		text6 = text6.Substring(0, text6.Length - 1);
		HTTP.Request request = new HTTP.Request("get", text6);
		string operatingSystem = SystemInfo.operatingSystem;
		string[] array = operatingSystem.Split(new char[]
		                                       {
			" "[0]
		});
		if (Application.isEditor)
		{
			request.AddHeader("User-Agent", "Unity-Editor/" + operatingSystem);
		}
		else
		{
			// The first word of the OS string becomes the platform part of the agent.
			request.AddHeader("User-Agent", "Unity-" + array[0] + "/" + operatingSystem + " (http://unity3d.com)");
		}
		request.Send();
	}
	
	private int RandomID()
	{
		// Used as the cache-buster and the visitor id; never negative, so it never matches the -1
		// "unset" marker.
		return UnityEngine.Random.Range(0, 2147483647);
	}
	
	private int Epoch()
	{
		return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
	}
}
