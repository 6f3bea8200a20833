/*
 * Sends a change-password call for the current session's user through the secured request pipeline
 * and returns whether the service reports the password as changed.
 */
using IxneDor.Logging;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using LightInject;

namespace SolnoTix.Services.Queues.Requests
{
    internal class ChangePasswordRequest : SecuredRequest<bool>
    {
        /// <summary>
        /// Both passwords are sent exactly as set; neither is checked here.
        /// </summary>
        public string Password { get; set; }
        public string NewPassword { get; set; }

        public ChangePasswordRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override bool InvokeService(IFenvaRexService client)
        {
            // The user name is read from the session manager when the call runs, so callers set
            // only the old and new passwords.
            var request = new ChangePasswordDTO
                              {
                                  Password = Password,
                                  NewPassword = NewPassword,
                                  UserName = SessionManager.UserName
                              };

            var response = client.ChangePassword(request);
            return response.IsPasswordChanged;
        }
    }
}
