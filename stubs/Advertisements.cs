// Stand-in for the Unity Ads plug-in, an ad service: it shows no ad but prints it, and a rewarded video
// always counts as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		/// <summary>
		/// Takes any game id.
		/// </summary>
		public static void Initialize(string gameId)
		{
			initialized = true;
			Console.WriteLine("ads: ready");
		}

		public static bool IsReady() => initialized;

		public static void Show() => Console.WriteLine("ad: shown");

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("ad: " + placementId + " shown, watched to the end");
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
