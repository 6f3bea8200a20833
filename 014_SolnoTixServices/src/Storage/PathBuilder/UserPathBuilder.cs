using System;
using IxneDor.Interfaces;
using GALVENO.Services.Storage;
using SolnoTix.Services.Interfaces;

namespace SolnoTix.Services.Storage.PathBuilder
{
    /// <summary>
    /// The folders of the logged-in user: each one under Users\&lt;user name&gt; in the brand folder.
    /// </summary>
    public class UserPathBuilder : GALVENO.Services.Storage.PathBuilder
    {
        /// <summary>
        /// Name of the folder that holds one folder per user.
        /// </summary>
        public const string UsersFolderPath = "Users";

        internal const string NoUserError = "The session has no user name; user folders need a logged-in user.";

        public UserPathBuilder(ISession session, IFileSystem fileSystem, IPathProvider pathProvider)
            : base(fileSystem, pathProvider)
        {
            Session = session;
        }

        protected ISession Session { get; }

        /// <summary>
        /// Throws while nobody is logged in.
        /// </summary>
        protected override string GetSubfolderPath(FolderType folderType)
        {
            if (string.IsNullOrEmpty(Session.UserName))
            {
                throw new InvalidOperationException(NoUserError);
            }

            return FileSystem.Path.Combine(UsersFolderPath, FileSystem.Path.Combine(Session.UserName, base.GetSubfolderPath(folderType)));
        }
    }
}
