/*
 * Declares the service callback, error-kind and exception-handler delegates, plus the contexts of
 * an asynchronous call. The execution context pairs a request context with a response context and
 * adds a settable state object. The request context carries a callback, caller state, options and
 * an action over request, response, exception and options. The response context holds the run-time
 * async result.
 */
using System;

namespace Amazon.Runtime
{
	public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject)
		where TRequest : AmazonWebServiceRequest
		where TResponse : AmazonWebServiceResponse;

	public enum ErrorType
	{
		Sender,
		Receiver,
		Unknown
	}

	public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);

	public interface IAsyncExecutionContext
	{
		IAsyncResponseContext ResponseContext { get; }

		IAsyncRequestContext RequestContext { get; }

		object RuntimeState { get; set; }
	}

	public interface IAsyncRequestContext : IRequestContext
	{
		AsyncCallback Callback { get; }

		object State { get; }

		AsyncOptions AsyncOptions { get; }

		Action<AmazonWebServiceRequest, AmazonWebServiceResponse, Exception, AsyncOptions> Action { get; }
	}

	public interface IAsyncResponseContext : IResponseContext
	{
		Amazon.Runtime.Internal.RuntimeAsyncResult AsyncResult { get; set; }
	}
}
