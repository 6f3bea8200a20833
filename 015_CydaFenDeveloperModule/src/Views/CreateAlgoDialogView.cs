using SolnoTix.Controls;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// Dialog that names a new trading system or indicator. The model goes to the <see cref="CiWindow"/> base, which shows it.
    /// </summary>
    public partial class CreateAlgoDialogView : CiWindow
    {
        public CreateAlgoDialogView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
