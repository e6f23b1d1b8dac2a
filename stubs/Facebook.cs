// Stand-in for the Facebook SDK's FB class, with only the calls that MyFaceBook makes. No network:
// each call is logged, Login logs in and calls back, Logout logs out.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FB
{
	public static bool IsLoggedIn { get; internal set; }

	public static void Init()
	{
		Debug.Log("FB.Init");
	}

	public static void Login(string scope, Action callback)
	{
		IsLoggedIn = true;
		Debug.Log("FB.Login " + scope);
		callback();
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		Debug.Log("FB.Logout");
	}

	public static void Feed(string linkCaption)
	{
		Debug.Log("FB.Feed " + linkCaption);
	}

	public static void API(string query, string method, Dictionary<string, string> formData)
	{
		string form = "";
		foreach (KeyValuePair<string, string> pair in formData)
			form += " " + pair.Key + "=" + pair.Value;
		Debug.Log("FB.API " + method + " " + query + form);
	}
}
