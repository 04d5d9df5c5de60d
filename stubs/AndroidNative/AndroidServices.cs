// Stand-in for Stan's Android Native device services (AndroidGoogleAnalytics, AndroidSocialGate, AndroidCamera): each call is logged;
// saving an image to the gallery answers OnImageSaved with success on the next frame.
using System;
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics> {
	public void StartTracking() {
		EngineHost.AddLog("AndroidGoogleAnalytics: StartTracking");
	}

	public void SetTrackerID(string id) {
		EngineHost.AddLog("AndroidGoogleAnalytics: SetTrackerID " + id);
	}

	public void SendEvent(string category, string action, string label, long value, string key, string val) {
		EngineHost.AddLog("AndroidGoogleAnalytics: SendEvent " + category + " " + action + " " + label + " " + value + " " + key + "=" + val);
	}

	public void EnableAdvertisingIdCollection(bool mode) {
		EngineHost.AddLog("AndroidGoogleAnalytics: EnableAdvertisingIdCollection " + mode);
	}
}

public static class AndroidSocialGate {
	/// <summary>
	/// The texture is ignored and nothing opens here; the plugin instead opens an Android share
	/// intent carrying the caption, message and image.
	/// </summary>
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern = "") {
		EngineHost.AddLog("AndroidSocialGate: share " + caption + ": " + message + (packageNamePattern == "" ? "" : " to " + packageNamePattern));
	}
}

public class GallerySaveResult {
	public bool IsSucceeded;
}

public class AndroidCamera : SA_Singleton<AndroidCamera> {
	public event Action<GallerySaveResult> OnImageSaved;

	public void SaveImageToGallery(Texture2D texture, string name = "Screenshot") {
		EngineHost.AddLog("AndroidCamera: image " + name + " saved to the gallery");
		NextFrame.Run(() => {
			if (OnImageSaved != null) OnImageSaved(new GallerySaveResult { IsSucceeded = true });
		});
	}
}
