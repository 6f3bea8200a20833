/*
 * Resolves folder paths inside a per-user subfolder and rewrites the user segment of package paths
 * to the current user. Callers set UserName first, because both GetSubfolderPath and ReplaceUser
 * read it.
 */
using System;
using IxneDor.Interfaces;
using IxneDor.Monads;
using GALVENO.Services.Storage;
using SolnoTix.Services.Storage.PathBuilder;
using Microsoft.Win32;

namespace SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration
{
    public class PredefinedUserPathBuilder : PathBuilder, IPredefinedUserPathBuilder
    {
        private string _userName = string.Empty;
        public string UserName
        {
            get { return _userName; }
            set
            {
                // Null is rejected; an empty name is allowed and yields an empty user segment in
                // paths.
                ArgumentCheck.CheckNull(value, "value");
                _userName = value;
            }
        }

        public PredefinedUserPathBuilder(IFileSystem fileSystem, IPathProvider pathProvider)
            : base(fileSystem, pathProvider)
        {
        }

        protected override string GetSubfolderPath(FolderType folderType)
        {
            // Puts the users folder and the user name before the base subfolder, giving users
            // folder\UserName\ followed by the base path for the type.
            return UserPathBuilder.UsersFolderPath + @"\" + UserName + @"\" + base.GetSubfolderPath(folderType);
        }

        public string ReplaceUser(string path)
        {
            // A quick substring test; the loop below still needs an exact segment match, and when
            // none matches the path comes back rejoined but unchanged.
            if (path.IndexOf(UserPathBuilder.UsersFolderPath, StringComparison.Ordinal) == -1)
            {
                return path;
            }

            var parts = path.Split('\\');
            // Searches from the end, so the last users-folder segment is the one matched; the
            // final segment names a file, with no user folder after it.
            for (int i = parts.Length - 2; i >= 0; i--)
            {
                if (parts[i] == UserPathBuilder.UsersFolderPath)
                {
                    // E.g. A\<users folder>\old\f.xml becomes A\<users folder>\<UserName>\f.xml.
                    parts[i + 1] = UserName;
                    break;
                }
            }
            return string.Join("\\", parts);
        }
    }
}
