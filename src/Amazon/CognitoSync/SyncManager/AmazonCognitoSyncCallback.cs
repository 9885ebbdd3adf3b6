/*
 * Declares two sync callback delegates, one plain and one generic, each taking a result.
 */
namespace Amazon.CognitoSync.SyncManager
{
	public delegate void AmazonCognitoSyncCallback(AmazonCognitoSyncResult result);

	public delegate void AmazonCognitoSyncCallback<TResponse>(AmazonCognitoSyncResult<TResponse> result);
}
