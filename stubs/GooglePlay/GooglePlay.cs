// Stand-in for the Google Play sign-in service (Stan's Android Native GooglePlayConnection / GooglePlayManager): Connect() signs in,
// on the next frame, a local account named after this machine's user; a test sets FailNextSignIn to make the next sign-in fail.
// Achievements unlocked or stepped are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult {
	public bool IsSuccess;
}

public class GooglePlayerTemplate {
	public string playerId;
	public string name;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;
	public static bool FailNextSignIn;	// tests only
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	static GooglePlayConnection() {
		EngineHost.Resetting += () => {
			State = GPConnectionState.STATE_DISCONNECTED;
			FailNextSignIn = false;
			ActionConnectionResultReceived = null;
		};
	}

	public void Connect() {
		bool fail = FailNextSignIn;
		FailNextSignIn = false;
		State = GPConnectionState.STATE_CONNECTING;
		NextFrame.Run(() => {
			if (fail) {
				State = GPConnectionState.STATE_DISCONNECTED;
				GooglePlayManager.instance.player = null;
			} else {
				State = GPConnectionState.STATE_CONNECTED;
				GooglePlayManager.instance.player = new GooglePlayerTemplate { name = Environment.UserName, playerId = "local-" + Environment.UserName };
			}
			EngineHost.AddLog("GooglePlayConnection: " + (fail ? "sign-in failed" : "signed in as " + Environment.UserName));
			if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = !fail });
		});
	}

	public void Disconnect() {
		State = GPConnectionState.STATE_DISCONNECTED;
		GooglePlayManager.instance.player = null;
		EngineHost.AddLog("GooglePlayConnection: signed out");
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public GooglePlayerTemplate player;	// null when signed out
	public Dictionary<string, int> achievementSteps = new Dictionary<string, int>();

	public void UnlockAchievement(string id) {
		EngineHost.AddLog("GooglePlayManager: achievement " + id + " unlocked");
	}

	public void IncrementAchievement(string id, int steps) {
		int have;
		achievementSteps.TryGetValue(id, out have);
		achievementSteps[id] = have + steps;
		EngineHost.AddLog("GooglePlayManager: achievement " + id + " +" + steps);
	}
}
