/*
 * Ties the studio's workspace, property registry and syntax editor setup to application start and
 * shutdown, around the base class's own handling.
 */
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using CydaFen.DeveloperModule.Core;
using System;
using System.Collections.Generic;

namespace CydaFen.DeveloperModule.Business.Execution
{
    public class ApplicationLifetimeManager : ApplicationLifetimeManagerBase
    {
        private readonly IWorkspaceService _workspaceService;
        private readonly IPropertyRegistry _propertyRegistry;

        public ApplicationLifetimeManager(IWorkspaceService workspaceService,
            IPropertyRegistry propertyRegistry,
            Func<IEnumerable<IRunnable>> runnable,
            ILogger logger,
            Func<IEnumerable<IBehavior>> behaviorsFactory,
            IApplication application,
            IThreadPool threadPool)
            : base(logger, runnable, behaviorsFactory, application, threadPool)
        {
            _workspaceService = workspaceService;
            _propertyRegistry = propertyRegistry;
        }

        protected override bool OnShutdown()
        {
            // The workspace and properties are saved before the syntax editor is de-initialized,
            // and the base result is returned unchanged.
            _workspaceService.SaveCurrent();
            _propertyRegistry.SaveAll();
            SyntaxEditorHelper.DeInitialize();
            return base.OnShutdown();
        }

        public override void Start()
        {
            // The base start runs first, and the workspace is restored only after the syntax
            // editor helper has been initialized.
            base.Start();
            SyntaxEditorHelper.Initialize();
            _workspaceService.RestoreCurrent();
        }
    }
}
