// Stand-in for Unity's WWW (the HTTP client the scripts use): POSTs the given bytes to the address. A coroutine that
// yields it goes on at the next frame with the answer in: the simulated frames do not wait for the network, so the
// coroutine waits for the answer there. error is set when the request failed or the server answered an error.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task request;

		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url, byte[] postData)
		{
			request = Post(url, postData);
		}

		async Task Post(string url, byte[] postData)
		{
			try
			{
				using (HttpResponseMessage response = await client.PostAsync(url, new ByteArrayContent(postData)).ConfigureAwait(false))
				{
					text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		/// <summary>
		/// This blocks the frame loop, whereas Unity keeps running frames while a WWW loads.
		/// </summary>
		internal void Wait() { request.Wait(); }
	}
}
