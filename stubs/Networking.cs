// Stand-in for Unity's WWW and its HTTP request, handed on to .NET's HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using UnityEngine.Networking;

namespace UnityEngine.Networking {
	/// Runs a GET, or a POST of the form, in the background.
	public class UnityWebRequest {
		static readonly HttpClient client = new HttpClient ();
		readonly CancellationTokenSource cancel = new CancellationTokenSource ();
		public readonly string url;
		public string error;
		public byte[] data;
		public volatile bool isDone;

		public UnityWebRequest (string url, WWWForm form) {
			this.url = url;
			Send (form);
		}

		async void Send (WWWForm form) {
			try {
				using HttpResponseMessage answer = form == null ? await client.GetAsync (url, cancel.Token) : await client.PostAsync (url, new FormUrlEncodedContent (form.fields), cancel.Token);
				data = await answer.Content.ReadAsByteArrayAsync (cancel.Token);
				if (!answer.IsSuccessStatusCode)
					error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			} catch (Exception e) {
				// No address or port in the words: KCWeb reads "40", "50" and "30" as HTTP statuses.
				error = e is HttpRequestException { HttpRequestError: HttpRequestError.SecureConnectionError } ? "SSLException" : "Cannot connect to destination host";
			}
			isDone = true;
		}

		/// Cancels the download and releases what it holds.
		public void Dispose () {
			cancel.Cancel ();
			data = null;
		}
	}
}

namespace UnityEngine {
	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public void AddField (string fieldName, string value) => fields.Add (new KeyValuePair<string, string> (fieldName, value));
	}

	public class WWW {
		readonly UnityWebRequest request;

		public WWW (string url) : this (url, null) {
		}

		public WWW (string url, WWWForm form) {
			request = new UnityWebRequest (url, form);
		}

		public string url => request.url;
		public bool isDone => request.isDone;
		public float progress => isDone ? 1 : 0;
		public string error => isDone ? request.error : null;
		public byte[] bytes => isDone ? request.data : null;
		public string text => bytes == null ? string.Empty : Encoding.UTF8.GetString (bytes);
		public Texture2D texture => new Texture2D { data = bytes };

		public void Dispose () => request.Dispose ();
	}
}
