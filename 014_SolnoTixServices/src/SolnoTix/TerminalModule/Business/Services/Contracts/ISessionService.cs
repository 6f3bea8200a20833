/*
 * WCF service contract that exposes session operations over HTTP. CreateSession takes a JSON logon
 * request as a POST body. DeleteSession is a POST that takes the user name and session from the
 * query string. GetVersionInformation is a JSON GET keyed by an application key. Each operation
 * declares ErrorDTO as its fault type and carries the message-logging behavior, and
 * implementations must be disposable.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.TerminalModule.Business.Services.Behaviors;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.TerminalModule.Business.Services.Contracts
{
	[ServiceContract]
	public interface ISessionService : IDisposable
	{
		[FaultContract(typeof(ErrorDTO))]
		[MessageLoggerBehavior]
		[OperationContract]
		[WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/TradingApi/session")]
		CreateSessionResponseDTO CreateSession(LogOnRequestDTO info);

		/// <summary>
		/// Both parameters bind from the UriTemplate query string, so no argument is read from the
		/// POST body.
		/// </summary>
		[FaultContract(typeof(ErrorDTO))]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/TradingApi/session/deleteSession?userName={userName}&session={session}")]
		[MessageLoggerBehavior]
        [OperationContract]
		SessionDeletionResponseDTO DeleteSession(string userName, string session);

		[FaultContract(typeof(ErrorDTO))]
		[MessageLoggerBehavior]
		[OperationContract]
		[WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/TradingApi/clientapplication/versioninformation?AppKey={appKey}")]
		GetVersionInformationResponseDTO GetVersionInformation(string appKey);
	}
}
