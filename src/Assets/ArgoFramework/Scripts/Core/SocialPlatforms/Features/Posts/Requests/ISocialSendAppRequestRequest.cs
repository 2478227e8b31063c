/*
 * A send request whose result is a list of request ID strings.
 */
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests
{
	public interface ISocialSendAppRequestRequest : IRequest
	{
		List<string> RequestIDs { get; }
	}
}
