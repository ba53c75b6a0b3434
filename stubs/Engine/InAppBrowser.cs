// Stand-in for the InAppBrowser plug-in: a native web view is not rebuilt; each call prints what it was asked.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class InAppBrowser {
	public class DisplayOptions {
		public bool displayURLAsPageTitle = true;
		public string pageTitle;
	}

	public static void OpenURL(string url, DisplayOptions options) {
		Console.WriteLine("OpenURL: " + url + " (" + (options.displayURLAsPageTitle ? url : options.pageTitle) + ")");
	}

	public static void ClearCache() { Console.WriteLine("ClearCache"); }

	public static void ExecuteJS(string code) { Console.WriteLine("ExecuteJS: " + code); }
}

public class InAppBrowserBridge : MonoBehaviour {
	public class JSCallback {
		readonly List<Action<string>> oyentes = new List<Action<string>>();
		public void AddListener(Action<string> oyente) { oyentes.Add(oyente); }
		internal void Invoke(string mensaje) { oyentes.ForEach(o => o(mensaje)); }
	}

	public readonly JSCallback onJSCallback = new JSCallback();

	// A message from the page's JavaScript reaches the listeners through here.
	public void JSMessage(string mensaje) { onJSCallback.Invoke(mensaje); }
}
