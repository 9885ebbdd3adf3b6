/*
 * Declares a generic callback that receives the result of a Cognito identity call.
 */
namespace Amazon.CognitoIdentity
{
	public delegate void AmazonCognitoIdentityCallback<TResponse>(AmazonCognitoIdentityResult<TResponse> result);
}
