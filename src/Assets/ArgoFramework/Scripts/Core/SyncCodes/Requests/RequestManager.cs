/*
 * Runs request objects as coroutine steps and hands their responses to a callback, for one
 * context, for several at once or for several in turn. A subclass supplies GetProvider, which maps
 * a context to a provider, and each call passes delegates that build the request from that
 * provider and read a response from the finished request. The request is yielded so that the
 * coroutine runner waits on it, and it is disposed once its response has been read.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests
{
	public abstract class RequestManager<TRequestContext, TRequestProvider, T> :
			Singleton<T>,
			ILogContext
		where TRequestContext : class, IRequestContext
		where TRequestProvider : class, IRequestProvider
		where T : SingletonImpl
	{
		/// <summary>
		/// Called once per context before any request is built, so the validator and the request
		/// generator both see the provider for that context.
		/// </summary>
		protected abstract TRequestProvider GetProvider(TRequestContext context);

		protected delegate TRequest GenerateRequest<out TRequest>(TRequestProvider provider)
			where TRequest : class, IRequest;

		protected delegate bool RequestValidator(TRequestProvider provider);

		protected delegate TResponse ResponseGetter<in TRequest, out TResponse>(TRequest request,
			TRequestContext context)
			where TRequest : class, IRequest
			where TResponse : class, IResponse;


		/// <summary>
		/// Runs one request: builds it, yields it, then reads the response, disposes the request
		/// and calls back. If the validator rejects the provider, nothing is built and the callback
		/// is never called.
		/// </summary>
		protected IEnumerator DoOne<TRequest, TResponse>(
			TRequestContext context,
			System.Action<TResponse> callback,
			GenerateRequest<TRequest> generateRequest,
			ResponseGetter<TRequest, TResponse> responseGetter,
			RequestValidator validator = null)
			where TRequest : class, IRequest
			where TResponse : class, IResponse
		{
			var provider = GetProvider(context);
			if (validator != null && validator(provider) == false) yield break;
			var request = generateRequest(provider);
			// The finally block runs once the yield resumes, and also if the iterator is disposed
			// while it waits, so the response is read and the request disposed even when the wait
			// ends early.
			try
			{
				yield return request;
			}
			finally
			{
				// The response is read before Dispose so the getter still sees the request's
				// state; it is passed the request even when the generator returned null.
				var response = responseGetter(request, context);
				if (request != null) request.Dispose();
				callback(response);
			}

		}

		/// <summary>
		/// Builds one request per context, yields them all as a single array so they are awaited
		/// together, and calls back once with responses in the same order as the contexts.
		/// </summary>
		protected IEnumerator DoParallel<TRequest, TResponse>(
			TRequestContext[] contexts,
			System.Action<TResponse[]> callback,
			GenerateRequest<TRequest> generateRequest,
			ResponseGetter<TRequest, TResponse> responseGetter,
			RequestValidator validator = null)
			where TRequest : class, IRequest
			where TResponse : class, IResponse
		{
			var requests = new TRequest[contexts.Length];
			for (var i = 0; i < contexts.Length; ++i)
			{
				var provider = GetProvider(contexts[i]);
				// One rejected provider ends the whole batch: requests built for earlier contexts
				// are neither yielded nor disposed, and the callback is not called.
				if (validator != null && validator(provider) == false) yield break;
				requests[i] = generateRequest(provider);
			}

			var syncOperations = new System.Collections.Generic.List<ISyncOperation>();
			foreach (var request in requests)
			{
				syncOperations.Add(request);
			}

			try
			{
				yield return syncOperations.ToArray();
			}
			finally
			{
				var responses = new TResponse[contexts.Length];
				// Index i ties each request to its own context, so responses[i] always answers
				// contexts[i]; with an empty array the callback gets an empty array.
				for (var i = 0; i < requests.Length; ++i)
				{
					var request = requests[i];
					responses[i] = responseGetter(request, contexts[i]);
					if (request != null) request.Dispose();
				}

				callback(responses);
			}
		}

		/// <summary>
		/// Runs the requests one after another, each awaited before the next is built, and calls
		/// back once after the last; there is no validator here.
		/// </summary>
		protected IEnumerator DoInSeries<TRequest, TResponse>(
			TRequestContext[] contexts,
			System.Action<TResponse[]> callback,
			GenerateRequest<TRequest> generateRequest,
			ResponseGetter<TRequest, TResponse> responseGetter)
			where TRequest : class, IRequest
			where TResponse : class, IResponse
		{
			var responses = new TResponse[contexts.Length];
			for (var i = 0; i < contexts.Length; ++i)
			{
				var provider = GetProvider(contexts[i]);
				// The using block disposes each request only after its response has been read.
				using (var request = generateRequest(provider))
				{
					yield return request;
					responses[i] = responseGetter(request, contexts[i]);
				}
			}

			callback(responses);
		}


		/// <summary>
		/// Treats a null request as a failure instead of dereferencing it.
		/// </summary>
		protected static bool IsRequestSuccess(IRequest request)
		{
			return request != null && request.IsSuccess;
		}

	}
}
