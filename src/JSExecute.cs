using UnityEngine;

public class JSExecute : MonoBehaviour 
{
	public string javaScriptCode = "alert('pong!')";

	// Use this for initialization
	void Start () 
	{
		// Needs an InAppBrowserBridge in the scene to attach the listener.
		InAppBrowserBridge inAppBrowserBridge = FindObjectOfType<InAppBrowserBridge>();
		inAppBrowserBridge.onJSCallback.AddListener(OnMessageFromJS);
	}

	void OnMessageFromJS(string jsMessage)
	{
		// Only the exact, case-sensitive message "ping" triggers the script reply.
		if(jsMessage.Equals("ping"))
		{
			Debug.Log("Ping message received!");

			// respond to the JS ping message
			InAppBrowser.ExecuteJS(javaScriptCode);
		}
	}
}
