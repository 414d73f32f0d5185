// Stand-in for Unity's WWW (engine host): a real HTTP GET on a background task; a coroutine that yields it waits until it is done.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IYieldWait, IDisposable
	{
		static readonly HttpClient c = new() { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> t;

		public WWW(string url) => t = Task.Run(() => c.GetStringAsync(url));

		public bool isDone => t.IsCompleted;
		// a device's frame lasts real time: while a request is out, the frame waits up to 30 ms for its answer
		public bool keepWaiting => !((IAsyncResult)t).AsyncWaitHandle.WaitOne(30);
		public string text => t.IsCompletedSuccessfully ? t.Result : "";
		public string error => !isDone || t.IsCompletedSuccessfully ? null : t.Exception?.InnerException?.Message ?? "failed";
		// frees the wait handle of the request (an unfinished request runs out on its own)
		public void Dispose() { if (t.IsCompleted) t.Dispose(); }
	}
}
