/*
 * Builds storage paths for each client account. The user's base subfolder gets an extra folder
 * named after the active client account id, so each account of the same user keeps separate files.
 * For example, a base Workspaces folder and account 42 give Workspaces/42.
 */
using System;
using IxneDor.Interfaces;
using GALVENO.Services.Storage;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Storage.PathBuilder;

namespace SolnoTix.TerminalModule.Business.Storage
{
    public class ClientAccountPathBuilder : UserPathBuilder, IClientAccountPathBuilder
    {
        internal const string NullActiveClientAccountError = "SessionManager doesn't have ActiveClientAccount!";

        public ClientAccountPathBuilder(ISession session, IFileSystem fileSystem, IPathProvider pathProvider)
            : base(session, fileSystem, pathProvider)
        {
        }

        protected override string GetSubfolderPath(FolderType folderType)
        {
            // With no active account it throws instead of using the shared folder. Paths can
            // therefore be resolved only after an account is selected.
            if (Session.ActiveClientAccount == null)
            {
                throw new InvalidOperationException(NullActiveClientAccountError);
            }
            return FileSystem.Path.Combine(base.GetSubfolderPath(folderType),
                Session.ActiveClientAccount.ClientAccountId.ToString());
        }
    }
}
