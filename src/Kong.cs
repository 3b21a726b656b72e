/*
 * A persistent bridge to the Kongregate web API. On start it asks the page to initialise the API,
 * which calls back with user info. UpdateKong submits a stat only after a name other than Guest
 * has been received.
 */
using UnityEngine;

public class Kong : MonoBehaviour {
	
	private static int USER_ID = 0;
	private static string USER_NAME = "Guest";
	private static string GAME_AUTH_TOKEN = string.Empty;
	private static bool KONG_API_LOADED = false;
	
	// Use this for initialization
	void Awake () 
	{		DontDestroyOnLoad (transform.gameObject);
	}

	void Start ()
	{
		Application.ExternalEval ("if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('Kong', 'OnKongregateAPILoaded');};");
	}	

	void OnKongregateAPILoaded(string userInfo)
	{
		KONG_API_LOADED = true;
		// userInfo is split on the pipe character into id, name and token, in that order.
		string[] parsedUserInfo = userInfo.Split("|"[0]);
		USER_ID = int.Parse(parsedUserInfo[0]);
		USER_NAME = parsedUserInfo[1];
		GAME_AUTH_TOKEN = parsedUserInfo[2];
	}

	public void UpdateKong(string statName, int scores)
	{
		if(USER_NAME != "Guest")
		{
			Application.ExternalCall("kongregate.stats.submit", statName, scores);
		}
	}
}
