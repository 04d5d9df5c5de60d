// Stand-in for Stan's Android Native pop-ups (AndroidMessage, AndroidToast, AndroidDialog, AndroidRateUsPopUp): the text goes to the
// engine log and to static lists a driver reads; the open dialog is answered by the driver or a test with AndroidDialog.Answer(result).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, RATED, REMIND, DECLINED }

public static class AndroidMessage {
	public static readonly List<string> shown = new List<string>();	// "title: text" of every message shown

	static AndroidMessage() {
		EngineHost.Resetting += shown.Clear;
	}

	public static void Create(string title, string message) {
		Create(title, message, "Ok");
	}

	public static void Create(string title, string message, string ok) {
		shown.Add(title + ": " + message);
		EngineHost.AddLog("AndroidMessage: " + title + ": " + message + " [" + ok + "]");
	}
}

public static class AndroidToast {
	public static readonly List<string> shown = new List<string>();	// text of every toast shown

	static AndroidToast() {
		EngineHost.Resetting += shown.Clear;
	}

	public static void ShowToastNotification(string text, int duration = 0) {
		shown.Add(text);
		EngineHost.AddLog("AndroidToast: " + text);
	}
}

public class AndroidDialog {
	public static AndroidDialog open;	// the last dialog shown and not answered yet (null when none)

	public string title;
	public string message;
	public event Action<AndroidDialogResult> ActionComplete;

	static AndroidDialog() {
		EngineHost.Resetting += () => open = null;
	}

	public static AndroidDialog Create(string title, string message, string yes, string no) {
		return Show(new AndroidDialog(), title, message, yes, no);
	}

	protected static T Show<T>(T dialog, string title, string message, params string[] buttons) where T : AndroidDialog {
		dialog.title = title;
		dialog.message = message;
		open = dialog;
		EngineHost.AddLog(dialog.GetType().Name + ": " + title + ": " + message + " [" + string.Join("/", buttons) + "]");
		return dialog;
	}

	// the driver's or a test's answer to the open dialog
	public static void Answer(AndroidDialogResult result) {
		AndroidDialog dialog = open;
		open = null;
		EngineHost.AddLog(dialog.GetType().Name + " answered: " + result);
		if (dialog.ActionComplete != null) dialog.ActionComplete(result);
	}
}

public class AndroidRateUsPopUp : AndroidDialog {
	public static AndroidRateUsPopUp Create(string title, string message, string url) {
		return Show(new AndroidRateUsPopUp(), title, message, "rate", "remind", "decline");
	}
}
