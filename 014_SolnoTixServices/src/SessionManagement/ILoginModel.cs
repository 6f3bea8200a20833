/*
 * Login dialog view model that exposes credentials, an enabled flag and a version-check flag. It
 * receives progress as a percentage with a LoginState, and it also receives errors and abort
 * requests while raising property-change notifications.
 */
using System;
using System.ComponentModel;
using GALVENO.UI.Interfaces;

namespace SolnoTix.Services.SessionManagement
{
    public interface ILoginModel : IDialogViewModel, INotifyPropertyChanged
    {
        bool IsEnabled { get; set; }

        string UserName { get; }

        string Password { get; }

        bool OnStateChanged(int percentage, LoginState state);

        void OnError(Exception exception);

        void Abort();

        bool VersionCheck { get; }

    }
}
