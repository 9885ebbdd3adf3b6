using System;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.CognitoSync.SyncManager;
using Models;
using Newtonsoft.Json;
using UnityEngine;

namespace Controllers.Services
{
	/// <summary>
	/// Keeps the game in the cloud dataset and synchronizes it. It is set up in Awake, so a Start
	/// that saves finds it ready.
	/// </summary>
	public class CognitoServiceController : BaseController
	{
		public delegate void HandleCompleted();

		private Dataset dataset;

		void Awake()
		{
			var identityPoolId = "YOUR_IDENTITY_POOL_ID";
			var credentials = new CognitoAWSCredentials(identityPoolId, RegionEndpoint.USEast1);
			var syncManager = new CognitoSyncManager(credentials, RegionEndpoint.USEast1);
			dataset = syncManager.OpenOrCreateDataset("Game");
		}

		public void SaveGame()
		{
			dataset.Put("game", JsonConvert.SerializeObject(GameState.Game));
		}

		/// <summary>
		/// Returns null when the dataset holds no game.
		/// </summary>
		public GameModel GetGame()
		{
			var json = dataset.Get("game");
			return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<GameModel>(json);
		}

		/// <summary>
		/// Synchronizes only while GameState.AllowedSyncData is set, and clears it on success.
		/// </summary>
		public void SyncData(HandleCompleted handleCompleted)
		{
			if (!GameState.AllowedSyncData)
				return;

			EventHandler completed = null;
			completed = (sender, e) =>
			{
				dataset.OnSyncSuccess -= completed;
				GameState.AllowedSyncData = false;
				if (handleCompleted != null)
					handleCompleted();
			};
			dataset.OnSyncSuccess += completed;
			dataset.SynchronizeAsync();
		}
	}
}
