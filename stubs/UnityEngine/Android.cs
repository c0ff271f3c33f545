// Stand-in for Unity's bridge to Java: there is no Android here. Each object keeps its class name and
// records the calls made on it, so that what the game hands to Android can be read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AndroidJavaObject {
		public string className;
		public List<object[]> calls = new List<object[]> ();
		// Each static field holds one object, as a class's field does
		static Dictionary<string, AndroidJavaObject> statics = new Dictionary<string, AndroidJavaObject> ();

		public AndroidJavaObject (string className) { this.className = className; }

		public void Call (string methodName, params object[] args) { calls.Add (new object[] { methodName }.Concat (args).ToArray ()); }

		// Returns the object itself, as the intent's builder methods do
		public T Call<T> (string methodName, params object[] args) {
			Call (methodName, args);
			return (T) (object) this;
		}

		public T CallStatic<T> (string methodName, params object[] args) {
			AndroidJavaObject result = new AndroidJavaObject (className);
			result.Call (methodName, args);
			return (T) (object) result;
		}

		// A string constant reads as its own name
		public T GetStatic<T> (string fieldName) {
			if (typeof (T) == typeof (string)) return (T) (object) fieldName;
			string key = className + "." + fieldName;
			if (!statics.ContainsKey (key)) statics[key] = new AndroidJavaObject (key);
			return (T) (object) statics[key];
		}

		public override string ToString () {
			return className + "[" + string.Join (", ", calls.Select (c => c[0] + "(" + string.Join (", ", c.Skip (1)) + ")")) + "]";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }
	}
}
