/*
 * Button handlers that open the URL held in pageToOpen in the in-app browser under a fixed page
 * title, or clear that browser's cache.
 */
using UnityEngine;

public class BrowserOpener : MonoBehaviour 
{
	public string pageToOpen = "http://www.google.com";

	public void OnButtonClicked()
	{
		InAppBrowser.DisplayOptions options = new InAppBrowser.DisplayOptions();
		options.displayURLAsPageTitle = false;
		options.pageTitle = "InAppBrowser example";

		InAppBrowser.OpenURL(pageToOpen, options);
	}

	public void OnClearCacheClicked()
	{
		InAppBrowser.ClearCache();
	}
}
