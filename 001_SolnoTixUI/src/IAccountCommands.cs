/*
 * Exposes account actions to the UI as visibility flags paired with delegate commands, plus login
 * state and login, logout and account information commands.
 */
using GALVENO.UI.Interfaces;

namespace SolnoTix.UI
{
    public interface IAccountCommands
    {
            bool IsViewTermsVisible { get;}
            bool IsChangePasswordVisible { get; }
            bool IsUpdateDetailsVisible { get; }
            bool IsFundingVisible { get;  }
            bool IsWithdrawalVisible { get;  }
            bool IsViewStatementsVisible { get;}
            bool IsOnlineChatVisible { get; }
            bool IsAdvantageWebVisible { get; }
            /// <summary>
            /// Login state, kept apart from the per-action visibility flags.
            /// </summary>
            bool IsLoggedIn { get; }
            bool IsAddLiveAccVisible { get; }
            IDelegateCommand ViewTermsCommand { get; }
            /// <summary>
            /// The only settable member here; every other flag and command is read-only.
            /// </summary>
            IDelegateCommand AccountInformationCommand { get; set; }
            IDelegateCommand ChangePasswordCommand { get;  }
            IDelegateCommand UpdateDetailsCommand { get;  }
            IDelegateCommand FundingCommand { get;  }
            IDelegateCommand WithdrawalCommand { get;  }
            IDelegateCommand ViewStatementsCommand { get;  }
            IDelegateCommand OnlineChatCommand { get; }
            /// <summary>
            /// Login and logout commands, like account information, have no matching visibility
            /// flag here.
            /// </summary>
            IDelegateCommand LoginCommand { get;  }
            IDelegateCommand LogoutCommand { get;  }
            IDelegateCommand AdvantageWebCommand { get; }
            IDelegateCommand AddLiveAccCommand { get; }

    }
}
