// Stand-in for the Unity engine: WWW and WWWForm, a real HTTP POST of a url-encoded form. The answer is
// awaited when the game first checks for it, so a run does not depend on the machine's speed.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;
		public string error { get; private set; }

		public WWW(string url, WWWForm form) {
			request = Post(url, form);
		}

		async Task Post(string url, WWWForm form) {
			try {
				using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields))) {
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		/// <summary>The first check waits for the answer (at most the 10 s timeout), so runs repeat frame for frame.</summary>
		public bool isDone {
			get {
				request.Wait();
				return true;
			}
		}
	}
}
