// Stand-in for Unity's WWW and its HTTP request.
using System.Collections.Generic;

namespace UnityEngine.Networking {
	public class UnityWebRequest {
	}
}

namespace UnityEngine {
	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public void AddField (string fieldName, string value) => fields.Add (new KeyValuePair<string, string> (fieldName, value));
	}

	public class WWW {
		public WWW (string url) {
		}

		public WWW (string url, WWWForm form) {
		}

		public string url, text, error;
		public byte[] bytes;
		public bool isDone;
		public float progress;
		public Texture2D texture;
	}
}
