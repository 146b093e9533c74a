/*
 * Sends page views and events to Google Analytics by building a tracking GIF request by hand, with
 * cookie-style visitor values kept in PlayerPrefs. Awake runs once per launch: it creates or loads
 * the visitor id and session times, counts the visit and logs an initial page view. LogEvent
 * assembles the query string, adds a User-Agent header and sends the request without reading any
 * reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Analytics : MonoBehaviour
{
	public string uacode = "UA-XXXXXXXX-1";
	
	public string domain = "mydomain.com";
	
	public string applicationName = "MyGame";
	
	public string applicationVersion = "1.0";
	
	/// <summary>
	/// Non-negative random id stored once per install; the -1 default read from PlayerPrefs marks
	/// it as unset.
	/// </summary>
	private int cookieId;
	
	private int sessionStart;
	
	private int lastUpdate;
	
	private int visits;
	
	/// <summary>
	/// Derived from the hash of the domain string on each launch.
	/// </summary>
	private int siteId;
	
	private int lastSessionStart;
	
	private int firstSessionStart;
	
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// Opt-out: setup and the launch page view are skipped, leaving the visitor fields at zero;
		// LogEvent itself does not check this flag.
		if (PlayerPrefs.GetString("AnalyticsEnabled", "true") == "false")
		{
			return;
		}
		siteId = domain.GetHashCode();
		cookieId = PlayerPrefs.GetInt("cookieId", -1);
		// First launch only: creates the id and records the first session time.
		if (cookieId < 0)
		{
			cookieId = RandomID();
			PlayerPrefs.SetInt("cookieId", cookieId);
			PlayerPrefs.SetInt("firstSessionStart", Epoch());
		}
		firstSessionStart = PlayerPrefs.GetInt("firstSessionStart", Epoch());
		lastSessionStart = PlayerPrefs.GetInt("lastSessionStart", Epoch());
		// visits is the count including this launch, and the next launch's count is stored now;
		// for example, the first launch reads 1 and stores 2.
		visits = PlayerPrefs.GetInt("visits", 1);
		sessionStart = Epoch();
		PlayerPrefs.SetInt("lastSessionStart", sessionStart);
		PlayerPrefs.SetInt("visits", visits + 1);
		LogPage(string.Empty);
	}
	
	/// <summary>
	/// An empty action leaves out the event fields, so the hit counts as a page view.
	/// </summary>
	public void LogPage(string action)
	{
		LogEvent(action, string.Empty, 0);
	}
	
	public void LogEvent(string action, string opt_label, int opt_value)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		string category = applicationName + "-" + GLO.VERSION;
		parameters["utmje"] = "0";
		parameters["utmcs"] = "-";
		parameters["utmfl"] = "-";
		parameters["utmcr"] = "1";
		parameters["utmwv"] = "4.6.5";
		parameters["utmac"] = uacode;
		parameters["utmdt"] = WWW.EscapeURL(applicationName);
		parameters["utmhn"] = WWW.EscapeURL(domain);
		parameters["utmn"] = RandomID().ToString();
		parameters["utmsc"] = WWW.EscapeURL("24-bit");
		parameters["utmsr"] = string.Format("{0}x{1}", Screen.width, Screen.height);
		parameters["utmul"] = "en";
		parameters["utmp"] = WWW.EscapeURL("Analytics-" + applicationName);
		// The visitor string lists site, visitor, first, previous and current session times, then
		// the visit count.
		string utma = string.Format("__utma={0}.{1}.{2}.{3}.{4}.{5};",
			siteId, cookieId, firstSessionStart, lastSessionStart, sessionStart, visits);
		string utmb = string.Format("__utmb={0};", siteId);
		string utmc = string.Format("__utmc={0};", siteId);
		string utmz = string.Format("__utmz={0}.{1}.{2}.1.utmccn=(direct)|utmcsr=(direct)|utmcmd=(none);", siteId, Epoch(), visits);
		parameters["utmcc"] = WWW.EscapeURL(string.Format("{0}+{1}+{2}+{3}", utma, utmb, utmc, utmz));
		// Event fields are added only for a non-empty action. With action A, label L and value 3,
		// utme becomes 5(category*A*L)(3); without a label it is 5(category*A) and the value is
		// dropped.
		if (category.Length > 0 && action.Length > 0)
		{
			string utme = "5(" + category + "*" + action;
			if (opt_label.Length > 0)
			{
				utme = utme + "*" + opt_label + ")(" + opt_value.ToString() + ")";
			}
			else
			{
				utme += ")";
			}
			parameters["utme"] = utme;
			parameters["utmt"] = "event";
		}
		string url = "http://www.google-analytics.com/__utm.gif?";
		foreach (KeyValuePair<string, string> parameter in parameters)
		{
			url += string.Format("{0}={1}&", parameter.Key, parameter.Value);
		}
		// Removes the '&' left after the last parameter.
		url = url.Substring(0, url.Length - 1);
		HTTP.Request request = new HTTP.Request("get", url);
		string operatingSystem = SystemInfo.operatingSystem;
		// Outside the editor, the first space-separated word of the OS string names the platform
		// in the User-Agent.
		string[] osParts = operatingSystem.Split(new char[]{' '});
		if (Application.isEditor)
		{
			request.AddHeader("User-Agent", "Unity-Editor/" + operatingSystem);
		}
		else
		{
			request.AddHeader("User-Agent", "Unity-" + osParts[0] + "/" + operatingSystem + " (http://unity3d.com)");
		}
		// Fire and forget: nothing handles the response or a failure.
		request.Send();
	}
	
	private int RandomID()
	{
		// Range with int bounds excludes the maximum, so results run from 0 to int.MaxValue - 1
		// and are never negative.
		return UnityEngine.Random.Range(0, int.MaxValue);
	}
	
	private int Epoch()
	{
		// Whole seconds since the Unix epoch in UTC, truncated to int.
		return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
	}
}
