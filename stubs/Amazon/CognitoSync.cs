// Stand-in for the cloud sign-in and sync service (Cognito identity credentials, sync manager and
// datasets): no account and no network. A dataset's records are kept as a file under
// Application.persistentDataPath, and synchronizing copies them to a remote copy on this machine
// (the folder in CognitoSyncManager.RemotePath) and reports back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Amazon.CognitoIdentity;

namespace Amazon.CognitoIdentity
{
	public class CognitoAWSCredentials
	{
		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
		{
			IdentityPoolId = identityPoolId;
			Region = region;
		}

		public string IdentityPoolId { get; private set; }

		public RegionEndpoint Region { get; private set; }
	}
}

namespace Amazon.CognitoSync.SyncManager
{
	public class CognitoSyncManager
	{
		/// <summary>
		/// The folder that stands for the service's copy; null puts it under the data path.
		/// </summary>
		public static string RemotePath { get; set; }

		private readonly CognitoAWSCredentials credentials;

		public CognitoSyncManager(CognitoAWSCredentials credentials, RegionEndpoint region)
		{
			this.credentials = credentials;
		}

		public Dataset OpenOrCreateDataset(string datasetName)
		{
			var local = Path.Combine(UnityEngine.Application.persistentDataPath, "cognito");
			var remote = RemotePath ?? Path.Combine(UnityEngine.Application.persistentDataPath, "cognito-remote");
			var file = credentials.IdentityPoolId.Replace(':', '_') + "." + datasetName + ".json";
			return new Dataset(Path.Combine(local, file), Path.Combine(remote, file));
		}
	}

	public class Dataset
	{
		private readonly string localFile;
		private readonly string remoteFile;

		internal Dataset(string localFile, string remoteFile)
		{
			this.localFile = localFile;
			this.remoteFile = remoteFile;
		}

		public event EventHandler OnSyncSuccess;

		/// <summary>
		/// The record's value on the device copy, or null when it has none.
		/// </summary>
		public string Get(string key)
		{
			return Read(localFile).TryGetValue(key, out var value) ? value : null;
		}

		public void Put(string key, string value)
		{
			var records = Read(localFile);
			records[key] = value;
			Write(localFile, records);
		}

		/// <summary>
		/// Copies the device's records over the remote copy, then reports success.
		/// </summary>
		public void SynchronizeAsync()
		{
			var remote = Read(remoteFile);
			foreach (var record in Read(localFile))
				remote[record.Key] = record.Value;
			Write(remoteFile, remote);
			OnSyncSuccess?.Invoke(this, EventArgs.Empty);
		}

		private static Dictionary<string, string> Read(string file)
		{
			return File.Exists(file)
				? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
				: new Dictionary<string, string>();
		}

		private static void Write(string file, Dictionary<string, string> records)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JsonSerializer.Serialize(records));
		}
	}
}
