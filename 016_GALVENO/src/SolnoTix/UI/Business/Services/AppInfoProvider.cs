/*
 * Supplies version data captured once from CiApplication.CiCurrent at construction, while
 * subclasses give the application key and branch.
 */
using System;
using System.Windows.Media;
using GALVENO.Services;
using GALVENO.UI.Core;

namespace SolnoTix.UI.Business.Services
{
    public abstract class AppInfoProvider : IAppInfoProvider
    {

        public abstract string ApplicationKey { get; }

        public Version Version { get; private set; }

        public string FullVersionText { get; private set; }

        public Color VersionLabelColor { get; private set; }

        public abstract string Branch { get; }

        protected AppInfoProvider()
        {
            // Values are read only here, so later changes to the current application are not
            // reflected.
            var app = CiApplication.CiCurrent;
            Version = app.Version;
            FullVersionText = app.FullVersionText;
            VersionLabelColor = app.VersionLabelColor;
        }
    }
}
