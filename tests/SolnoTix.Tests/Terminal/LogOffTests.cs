using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using GALVENO.Services.Logging;
using GALVENO.Services.SystemEnvironment;
using IxneDor.Interfaces;
using IxneDor.Logging;
using LightInject;
using Prism.Events;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.UI.Business.SessionManagement;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// Log-off through the terminal's LoginFlowManager, built by the container from the registrations
    /// of 014 and 019 (Session, TerminalSessionManager, LoginFlowManager, EnvironmentService). Mono
    /// cannot compile LoginFlowManager.Logout itself (it names the confirm dialog's WPF view and the
    /// WPF property view model), so the test takes its path from the status it sets, LogoutInProgress,
    /// and runs its last step, LoginFlowManagerBase.Logout, on the same object. The answer of the
    /// confirm dialog that Logout shows first is read from its view model.
    /// </summary>
    public class LogOffTests
    {
        /// <summary>
        /// Stands in for the session server: records each call and answers with an empty reply.
        /// </summary>
        private sealed class SessionServer : RealProxy
        {
            public SessionServer()
                : base(typeof(ISessionService))
            {
            }

            public List<string> Calls { get; } = new List<string>();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodBase.DeclaringType != typeof(ISessionService))
                {
                    // Object's members, as the container compares its instances.
                    return new ReturnMessage(call.MethodName == nameof(Equals) ? (object)false : 0, null, 0, call.LogicalCallContext, call);
                }

                Calls.Add(call.MethodName + " " + string.Join(" ", call.InArgs));
                return new ReturnMessage(Task.FromResult(new SessionDeletionResponseDTO()), null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// Nothing saved; a class, as Mono's remoting proxy cannot answer generic methods (LoadData).
        /// </summary>
        private sealed class Settings : ISettingsService
        {
            public T LoadData<T>(Enum key) => default(T);

            public void SaveData(Enum key, object data)
            {
            }

            public string LoadText(Enum key) => null;

            public void SaveText(Enum key, string text)
            {
            }
        }

        /// <summary>
        /// Calls LoginFlowManagerBase.Logout(true) on the flow without virtual dispatch, as base.Logout does.
        /// </summary>
        private static bool BaseLogout(LoginFlowManagerBase flow)
        {
            var method = new DynamicMethod("BaseLogout", typeof(bool), new[] { typeof(LoginFlowManagerBase) }, typeof(LogOffTests).Module, true);
            var il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldc_I4_1);
            il.Emit(OpCodes.Call, typeof(LoginFlowManagerBase).GetMethod(nameof(LoginFlowManagerBase.Logout)));
            il.Emit(OpCodes.Ret);
            return ((Func<LoginFlowManagerBase, bool>)method.CreateDelegate(typeof(Func<LoginFlowManagerBase, bool>)))(flow);
        }

        [Fact]
        public void LogOffDeletesTheSessionThenLogsOut()
        {
            // CommonBootstrapper.CreateContainer and the modules' registrations; services the log-off
            // does not reach are left empty.
            var container = new IxneDor.Container();
            container.EnableAnnotatedPropertyInjection();
            container.EnableAnnotatedConstructorInjection();
            container.RegisterFallback((type, name) => type.IsInterface, request => null);
            var events = new EventAggregator();
            var server = new SessionServer();
            container.RegisterInstance<IEventAggregator>(events);
            container.RegisterInstance<ILogger>(new LoggerBase("test"));
            container.RegisterInstance<ISettingsService>(new Settings());
            container.RegisterInstance((ISessionService)server.GetTransparentProxy());
            container.Register<ISession, Session>(new PerContainerLifetime());
            container.Register<IEnvironmentService, EnvironmentService>(new PerContainerLifetime());
            container.Register<IPerformanceService, NullablePerformanceService>(new PerContainerLifetime());
            container.Register<ISessionManager, TerminalSessionManager>(new PerContainerLifetime());
            container.Register<ILoginFlowManager, LoginFlowManager>(new PerContainerLifetime());

            var sessionManager = container.GetInstance<ISessionManager>();
            sessionManager.Login("bob", "S1");
            sessionManager.Status = SessionStatus.LoggedIn;
            var statuses = new List<SessionStatus>();
            events.GetEvent<SessionStatusChangedEvent>().Subscribe(e => statuses.Add(e.NewStatus), ThreadOption.PublisherThread, true);
            var flow = (LoginFlowManager)container.GetInstance<ILoginFlowManager>();

            // LoginFlowManager.Logout: the log-off starts, then the base's Logout.
            sessionManager.Status = SessionStatus.LogoutInProgress;
            Assert.True(BaseLogout(flow));

            Assert.Equal(new[] { "DeleteSession bob S1" }, server.Calls);
            Assert.Equal("LogoutInProgress LoggedOut", string.Join(" ", statuses));
        }

        [Fact]
        public void APlainNoWhilePositionsLackStopsCancelsTheLogOff()
        {
            // The confirm dialog's view model derives from the WPF view-model base: it runs in the start chain's launcher.
            var output = Shell.StartChainTests.Launch("ConfirmLogOff", "new SolnoTix.Tests.Terminal.LogOffTests.Confirm().Run()", string.Empty);
            Assert.True(output == Shell.StartChainTests.End, output);
        }

        /// <summary>
        /// The log-off confirmation (ConfirmLogOffViewModel) as LoginFlowManager.Logout shows it, in the
        /// launcher's process: the server does not ask for the count of positions without stops, one
        /// open position has none, and the user answers No. It gives the failure, if any.
        /// </summary>
        public sealed class Confirm
        {
            public string Run()
            {
                Shell.StartChainTests.LoadWpf();
                try
                {
                    // Only now may a method that names WPF types be compiled.
                    this.AnswerNo();
                    return string.Empty;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void AnswerNo()
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());
                var settings = Stand<SolnoTix.Services.Settings.IServerSettings>.Make(call => null);
                var account = new SolnoTix.Services.DataObjects.Responses.AccountInformationResponseDTO();
                var session = Stand<ISession>.Make(call => call.MethodName == "get_ServerSettings" ? settings : call.MethodName == "get_ActiveClientAccount" ? (object)account : null);
                var positions = Stand<SolnoTix.Services.Portfolio.IPortfolioService>.Make(call => new[] { new SolnoTix.Services.Portfolio.Positions.OpenPosition() });
                var margin = Stand<SolnoTix.Services.Portfolio.IAccountMarginService>.Make(call => new SolnoTix.Services.Queues.Mappers.DataObjects.ClientAccountMarginDTO());

                // The saved expanded state of the dialog (MiscellaneousProperties.ExpandCfo).
                var properties = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(SolnoTix.TerminalModule.ViewModels.Properties.ViewModels.PropertyViewModel));
                properties.GetType().GetField("<MiscellaneousProperties>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .SetValue(properties, new SolnoTix.TerminalModule.ViewModels.Properties.ViewModels.MiscellaneousPropertyViewModel());
                var registry = Stand<SolnoTix.TerminalModule.Business.Storage.PropertyRegistry.IPropertyRegistry>.Make(call => properties);

                var dialog = new SolnoTix.TerminalModule.ViewModels.Dialogs.ConfirmLogOffViewModel(null, new EventAggregator(), margin, null, positions, registry, null, session);
                Assert.Equal("Confirmation_No", dialog.CloseButtonText);

                dialog.CloseCommand.Execute();
                dialog.OnClose();

                Assert.Equal(SolnoTix.TerminalModule.ViewModels.Dialogs.ConfirmLogOffResult.SkipLogout, dialog.Result);
            }
        }
    }
}
