// Helper of the device stand-ins (no vendor's class): runs their answers at the start of the next engine frame, as a device answers later.
using System;
using System.Collections.Generic;
using UnityEngine;

static class NextFrame {
	static List<Action> pending = new List<Action>();

	static NextFrame() {
		EngineHost.FrameStarted += Step;
		EngineHost.Resetting += () => pending = new List<Action>();
	}

	public static void Run(Action answer) {
		pending.Add(answer);
	}

	static void Step() {
		if (pending.Count == 0) return;
		List<Action> now = pending;
		pending = new List<Action>();
		foreach (Action a in now) a();
	}
}
