namespace SolnoTix.Services.Server.Contracts
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Threading.Tasks;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.DataObjects.Responses;

    using Behaviors;

    /// <summary>
    /// Defines the <see cref="ISessionService" />
    /// </summary>
    [ServiceContract]
    public interface ISessionService : IDisposable
    {
        /// <summary>
        /// The CreateSession
        /// </summary>
        /// <param name="info">The info<see cref="LogOnRequestDTO"/></param>
        /// <returns>The <see cref="Task{ApiLogOnResponseDTO}"/></returns>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/session")]
        [MessageLoggerBehaviorAttribute]
        Task<ApiLogOnResponseDTO> CreateSession(LogOnRequestDTO info);

        /// <summary>
        /// The DeleteSession
        /// </summary>
        /// <param name="userName">The userName<see cref="string"/></param>
        /// <param name="session">The session<see cref="string"/></param>
        /// <returns>The <see cref="Task{SessionDeletionResponseDTO}"/></returns>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/session/deleteSession?userName={userName}&session={session}")]
        [MessageLoggerBehaviorAttribute]
        Task<SessionDeletionResponseDTO> DeleteSession(string userName, string session);

        /// <summary>
        /// The GetVersionInformation
        /// </summary>
        /// <param name="appKey">The appKey<see cref="string"/></param>
        /// <returns>The <see cref="Task{GetVersionInformationResponseDTO}"/></returns>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/clientapplication/versioninformation?AppKey={appKey}")]
        [MessageLoggerBehaviorAttribute]
        Task<GetVersionInformationResponseDTO> GetVersionInformation(string appKey);
    }
}
