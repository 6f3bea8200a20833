/*
 * Attached properties that make a Timeline, such as a Storyboard declared in XAML, run an ICommand
 * with an optional parameter when it completes. Setting Command hooks a Completed handler on the
 * timeline, and that handler looks up Command and CommandParameter only when the timeline
 * finishes.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace SolnoTix.TerminalModule.Views.Behaviors
{
	public static class OnAnimationFinishedCommandBehavior
	{
		public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(OnAnimationFinishedCommandBehavior), new FrameworkPropertyMetadata((object)null));

		public static object GetCommandParameter(DependencyObject obj)
		{
			return obj.GetValue(CommandParameterProperty);
		}

		public static void SetCommandParameter(DependencyObject obj, object value)
		{
			obj.SetValue(CommandParameterProperty, value);
		}

		/// <summary>
		/// Command to be fired when current anumation is finished.
		/// </summary>
		public static readonly DependencyProperty CommandProperty =
			DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(OnAnimationFinishedCommandBehavior), new FrameworkPropertyMetadata((ICommand)null, OnCommandChanged));

		public static ICommand GetCommand(DependencyObject obj)
		{
			return (ICommand)obj.GetValue(CommandProperty);
		}

		public static void SetCommand(DependencyObject obj, ICommand value)
		{
			obj.SetValue(CommandProperty, value);
		}

		/// <summary>
		/// Objects that are not Timelines, and frozen timelines, get no handler, so the command
		/// never runs for them.
		/// </summary>
		private static void OnCommandChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			var storyboard = obj as Timeline;

			if (storyboard != null)
			{
				if (!storyboard.IsFrozen)
				{
					storyboard.Completed += (sender, e) =>
					{
						// Both values are read at completion time, so a parameter changed after
						// Command was set is still used.
						var command = GetCommand(obj);

						// when no command or cannot execute return;
						var parameter = GetCommandParameter(obj);
						if (command == null || !command.CanExecute(parameter))
							return;

						command.Execute(parameter);
					};
				}
			}
		}
	}
}
