// Stand-in for Unity's WWW (engine host): a real HTTP GET on a background task; a coroutine that yields it waits until it is done.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IYieldWait
	{
		static readonly HttpClient c = new() { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> t;

		public WWW(string url) => t = Task.Run(() => c.GetStringAsync(url));

		public bool isDone => t.IsCompleted;
		public bool keepWaiting => !isDone;
		public string text => t.IsCompletedSuccessfully ? t.Result : "";
		public string error => !isDone || t.IsCompletedSuccessfully ? null : t.Exception?.InnerException?.Message ?? "failed";
	}
}
