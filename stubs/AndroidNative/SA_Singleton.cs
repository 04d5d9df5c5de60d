// Stand-in for Stan's Android Native plugin's SA_Singleton<T>: one plain instance per type, dropped when the engine host resets.
using UnityEngine;

public abstract class SA_Singleton<T> where T : SA_Singleton<T>, new() {
	static T _instance;

	static SA_Singleton() {
		EngineHost.Resetting += () => _instance = null;
	}

	public static T instance {
		get {
			if (_instance == null) _instance = new T();
			return _instance;
		}
	}

	public static T Instance {
		get { return instance; }
	}
}
