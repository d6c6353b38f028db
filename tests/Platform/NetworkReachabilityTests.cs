/*
 * Checks DetectNetworkReachability, which sends a NetworkReachabilityEvent through the EventSystem
 * singleton on each reachability change. Its ExecuteAfterPing coroutine reports whether the
 * internet is available. The host's reachability is changed between runs of frames, and a listener
 * records each event. The ping tests check the result passed to the callback, the detector's
 * InternetAvailable flag and that no ping is left pending.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Tests.Platform
{
	public class NetworkReachabilityTests : EngineTest
	{
		static DetectNetworkReachability Detector()
		{
			return new GameObject("net").AddComponent<DetectNetworkReachability>();
		}

		[Fact]
		public void EachReachabilityChangeSendsOneEvent()
		{
			Detector();
			var seen = new List<NetworkReachability>();
			System.Action<NetworkReachabilityEvent> listener = e => seen.Add(e.Reachability);
			Singleton<EventSystem>.Instance.AddListener(listener);
			try
			{
				// The first frames report the starting reachability, LAN, once. Frames with an
				// unchanged state add nothing, so each change yields exactly one entry of the
				// three expected.
				Run(0.06f);
				Host.SetInternetReachability(NetworkReachability.NotReachable);
				Run(0.06f);
				Host.SetInternetReachability(NetworkReachability.ReachableViaCarrierDataNetwork);
				Run(0.06f);
			}
			finally
			{
				// The listener is removed in finally so that a failed assertion leaves nothing on
				// the shared singleton for later tests.
				Singleton<EventSystem>.Instance.RemoveListener(listener);
			}
			Assert.Equal(new[] { NetworkReachability.ReachableViaLocalAreaNetwork, NetworkReachability.NotReachable,
				NetworkReachability.ReachableViaCarrierDataNetwork }, seen);
		}

		[Fact]
		public void PingToLoopbackReportsInternetAvailable()
		{
			var detector = Detector();
			bool? first = null, result = null;
			// A second ping while the first is pending replaces it; the first's reply does not end it.
			Coroutine.Create(detector.ExecuteAfterPing("127.0.0.1", ok => first = ok));
			Coroutine.Create(detector.ExecuteAfterPing("127.0.0.1", ok => result = ok));
			// The ping reply arrives asynchronously, so frames alternate with real sleeps. There
			// are up to 500 tries, about five seconds of sleep, before the test gives up and the
			// assertions fail.
			for (int i = 0; i < 500 && result == null; i++)
			{
				Host.RunFrame(0.02f);
				Thread.Sleep(10);
			}
			Assert.True(result);
			Assert.True(first);
			Assert.True(detector.InternetAvailable);
			Assert.False(detector.IsPending);
		}

		[Theory]
		[InlineData(NetworkReachability.NotReachable)]
		[InlineData(NetworkReachability.ReachableViaCarrierDataNetwork)]
		public void WithoutUsableNetworkThePingIsSkippedAndReportsFalse(NetworkReachability reachability)
		{
			// Without a LAN connection the ping is never sent. One frame is enough for a false
			// result and for the detector to stop being pending.
			var detector = Detector();
			Host.SetInternetReachability(reachability);
			bool? result = null;
			Coroutine.Create(detector.ExecuteAfterPing("127.0.0.1", ok => result = ok));
			Host.RunFrame(0.02f);
			Assert.False(result);
			Assert.False(detector.IsPending);
		}
	}
}
