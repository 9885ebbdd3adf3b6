// Stand-ins for the cloud SDK's types that the game's Amazon/ files name and AWSSDK.Core does not
// hold. Nothing calls their members, so they stay empty.
namespace Amazon.Runtime
{
	public class AsyncOptions
	{
	}

	public class AmazonServiceResult<TRequest, TResponse>
	{
	}
}

namespace Amazon.Runtime.Internal
{
	public class RuntimeAsyncResult
	{
	}
}

namespace Amazon.CognitoIdentity
{
	public class AmazonCognitoIdentityResult<TResponse>
	{
	}
}

namespace Amazon.CognitoSync.SyncManager
{
	public class AmazonCognitoSyncResult
	{
	}

	public class AmazonCognitoSyncResult<TResponse>
	{
	}
}
