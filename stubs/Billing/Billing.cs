// Stand-in for the in-app store (billing): every purchase answers unpaid on the next frame, unless a test set testAnswersPaid.
using System;
using UnityEngine;

public static class Billing {
	public static bool testAnswersPaid;	// only a test's own call sets it; EngineHost.Reset clears it

	static Billing() {
		EngineHost.Resetting += () => testAnswersPaid = false;
	}

	public static void Purchase(string product, Action<string, bool> done) {
		bool paid = testAnswersPaid;
		EngineHost.AddLog("Billing: purchase " + product);
		NextFrame.Run(() => {
			EngineHost.AddLog("Billing: " + product + (paid ? " paid" : " not paid"));
			done(product, paid);
		});
	}
}
