// Stand-in for Android's Java bridge and the exit-dialog plugin of a phone, which can't be had
// here: each call is written to the player's log, where a phone would show the dialog.
namespace UnityEngine {

	public class AndroidJavaObject {
		protected string path;

		public AndroidJavaObject (string path) { this.path = path; }

		public void Call (string method) { Debug.Log("android: " + path + "." + method + "()"); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) { }

		public T CallStatic<T> (string method) { return (T)(object)new AndroidJavaObject(path + "." + method + "()"); }
	}
}
