// Replacement for the HTTP.Request plug-in (not the original): a real request through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace HTTP
{
	public class Response
	{
		public int status;
		public string Text;
	}

	public class Request
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly HttpRequestMessage message;
		Task task;
		public Response response;
		public Exception exception;

		public Request(string method, string uri)
		{
			message = new HttpRequestMessage(new HttpMethod(method.ToUpperInvariant()), UnityEngine.WWW.Route(uri));
		}

		public void AddHeader(string name, string value) { message.Headers.TryAddWithoutValidation(name, value); }

		public bool isDone { get { return task != null && task.IsCompleted; } }

		public void Send() { task = Run(); }

		async Task Run()
		{
			try
			{
				using (HttpResponseMessage r = await client.SendAsync(message).ConfigureAwait(false))
					response = new Response { status = (int)r.StatusCode, Text = await r.Content.ReadAsStringAsync().ConfigureAwait(false) };
			}
			catch (Exception e)
			{
				exception = e;
			}
		}
	}
}
