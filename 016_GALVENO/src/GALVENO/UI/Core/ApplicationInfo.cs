/*
 * Holds a startup path and an app key, both fixed by the constructor; ToString joins them as
 * key=path, so key "A" and path "P" give "A=P".
 */
namespace GALVENO.UI.Core
{
    using GALVENO.UI.Interfaces;

    public class ApplicationInfo : IApplicationInfo
    {
        public string StartupPath { get; }
        public string AppKey { get; }

        public ApplicationInfo(string startupPath, string appKey)
        {
            StartupPath = startupPath;
            AppKey = appKey;
        }

        public override string ToString()
        {
            return AppKey + "=" + StartupPath;
        }
    }
}
