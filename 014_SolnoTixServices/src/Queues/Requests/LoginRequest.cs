/*
 * Opens a session anonymously and blocks until the reply arrives. It sends the user name,
 * password, application key, an OS description read from the registry and the entry assembly's
 * revision to the session service. Only Session and PasswordChangeRequired are copied from the
 * reply into a new CreateSessionResponseDTO. CanAttemp adds a refusal for MessageSecurityException
 * on top of the base rules.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using System;
    using System.Reflection;
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.Server.Contracts;
    using SolnoTix.TerminalModule.Business.Services.DataObjects;
    using IxneDor.Logging;
    using Prism.Events;
    using Microsoft.Win32;
    using SolnoTix.Services.Server;
    using System.ServiceModel.Security;

    public class LoginRequest : AnonymousRequest<CreateSessionResponseDTO>
    {
        private const string PathToVersion = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private const string WindowsVersionKey = "ProductName";
        private const string ServisPackKey = "CSDVersion";
      
        public string UserName { get; set; }
        public string Password { get; set; }

        public LoginRequest(ILogger loggerFacade, IEventAggregator eventAggregator, IServerRegistry serverRegistry)
            : base(loggerFacade, serverRegistry)
        {
            // A null event aggregator makes construction fail before AttempCount is set.
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }
            AttempCount = 6;
        }

        protected override CreateSessionResponseDTO InvokeService(ISessionService client)
        {
            // GetAwaiter().GetResult() blocks the calling thread and rethrows the task's own
            // exception rather than an AggregateException. That is what lets CanAttemp recognise a
            // MessageSecurityException by its type.
            var response =
                client.CreateSession(new LogOnRequestDTO
                {
                    Password = Password,
                    UserName = UserName,
                    AppKey = Config.Default.AppKey,
                    AppComments = GetOsVersion(),
                    AppVersion = GetRevisionNumber()
                }).GetAwaiter().GetResult();
            return new CreateSessionResponseDTO { Session = response.Session, PasswordChangeRequired = response.PasswordChangeRequired };
        }

        protected override bool CanAttemp(int attempt, Exception ex)
        {
            // The base rule is checked first and short-circuits the expression. The type test is
            // exact, so a subclass of MessageSecurityException is not excluded.
            return base.CanAttemp(attempt, ex) && ex.GetType() != typeof (MessageSecurityException);
        }
        
        private static string GetRevisionNumber()
        {
            return Assembly.GetEntryAssembly().GetName().Version.Revision.ToString();
        }

        private static string GetOsVersion()
        {
            var productVersion = Registry.LocalMachine.OpenSubKey(PathToVersion);
            if (productVersion == null)
            {
                return string.Empty;
            }
            // A missing value concatenates as an empty string. With no CSDVersion present, the
            // result keeps a trailing space, for example "Name ".
            return productVersion.GetValue(WindowsVersionKey) + " " + productVersion.GetValue(ServisPackKey);
        }
    }
}
