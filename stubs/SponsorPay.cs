// Stand-in for the SponsorPay offer-wall plug-in: a plain ad service whose coin answers are 0 unless a test sets PendingCoins.
using System;

namespace SponsorPay
{
	public delegate void DeltaOfCoinsResponseReceivedHandler(double deltaOfCoins, string transactionId);

	public class SponsorPayPlugin
	{
		/// <summary>For tests only: the coins the next RequestNewCoins reports.</summary>
		public static double PendingCoins;

		public event DeltaOfCoinsResponseReceivedHandler OnDeltaOfCoinsReceived;

		public void Start(string appId, string userId, string securityToken) { }
		public void LaunchOfferWall() => Console.WriteLine("SponsorPay: offer wall opens");

		/// <summary>Answers the coins earned since the last request, with a new transaction id.</summary>
		public void RequestNewCoins()
		{
			double coins = PendingCoins;
			PendingCoins = 0;
			OnDeltaOfCoinsReceived?.Invoke(coins, Guid.NewGuid().ToString("N"));
		}
	}

	public static class SponsorPayPluginMonoBehaviour
	{
		public static SponsorPayPlugin PluginInstance { get; private set; } = new SponsorPayPlugin();
		static SponsorPayPluginMonoBehaviour() => UnityEngine.Engine.Restarted += () => PluginInstance = new SponsorPayPlugin();
	}
}
