// Stand-in for Unity's AndroidJavaObject: there is no Java VM here (as off Android), so construction throws.
using System;

namespace UnityEngine {
	public class AndroidJavaObject {
		public AndroidJavaObject(string className, params object[] args) {
			throw new Exception("AndroidJavaObject " + className + ": no Java VM here");
		}

		public T Call<T>(string methodName, params object[] args) {
			throw new Exception("AndroidJavaObject: no Java VM here");
		}
	}
}
