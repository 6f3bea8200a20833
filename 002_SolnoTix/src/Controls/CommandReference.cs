/*
 * Wraps another ICommand in a Freezable so it can sit in XAML resources and take a binding:
 * CanExecute and Execute pass through to Command, and a change of Command moves the
 * CanExecuteChanged subscription from the old command to the new one, so this object's own event
 * follows whichever command is current.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace SolnoTix.Controls
{
    public class CommandReference : Freezable, ICommand
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(CommandReference),
                new PropertyMetadata(OnCommandChanged));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Reports false while no command is set.
        /// </summary>
        public bool CanExecute(object parameter) => Command != null && Command.CanExecute(parameter);

        public void Execute(object parameter)
            => Command.Execute(parameter);

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Unsubscribing the old command first keeps a replaced command from raising this object's
        /// event.
        /// </summary>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CommandReference commandReference = d as CommandReference;
            if (commandReference == null)
            {
                return;
            }
            ICommand oldCommand = e.OldValue as ICommand;
            ICommand newCommand = e.NewValue as ICommand;


            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= commandReference.OnCanExecuteChanged;
            }

            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += commandReference.OnCanExecuteChanged;
            }
        }

        /// <summary>
        /// Forwards the inner command's sender unchanged.
        /// </summary>
        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            CanExecuteChanged?.Invoke(sender, e);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new CommandReference();
        }
    }
}
