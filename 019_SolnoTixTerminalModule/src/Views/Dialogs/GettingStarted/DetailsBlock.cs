/*
 * A TextBlock whose Content can be a localization key or a sequence of keys and image URIs.
 * Setting Content clears the current text and inlines. A single string binds Text to the matching
 * entry of the TerminalLocalization resource, while a sequence becomes, in order, inline runs
 * bound the same way and 10x10 images. Any other value leaves the block empty.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace SolnoTix.TerminalModule.Views.Dialogs.GettingStarted
{
	public class DetailsBlock : TextBlock
	{
		#region Dependency properties definition

		public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
			"Content", typeof (object), typeof (DetailsBlock), new PropertyMetadata(OnContentChanged));

		#endregion

		#region Public properties

		public object Content
		{
			get { return GetValue(ContentProperty); }
			set { SetValue(ContentProperty, value); }
		}

		#endregion

		#region Private methods

		private static void OnContentChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			((DetailsBlock) dependencyObject).OnContentChangedImpl(dependencyPropertyChangedEventArgs);
		}

		private void OnContentChangedImpl(DependencyPropertyChangedEventArgs args)
		{
			// Both are cleared because earlier content may have been a binding on Text or a set of
			// inlines.
			Inlines.Clear();
			Text = null;

			if (args.NewValue == null)
			{
				return;
			}

			// The string check must come before IEnumerable, since a string is itself enumerable
			// and would otherwise be walked character by character.
			var strKey = args.NewValue as string;

			if (strKey != null)
			{
				SetBinding(TextProperty, CreateBinding(strKey));

				return;
			}

			var set = args.NewValue as IEnumerable;

			if (set == null)
			{
				return;
			}

			foreach (var item in set)
			{
				AddItem(item);
			}
		}

		private void AddItem(object item)
		{
			var strKey = item as string;

			if (strKey != null)
			{
				var run = new Run();

				run.SetBinding(Run.TextProperty, CreateBinding(strKey));

				Inlines.Add(run);

				return;
			}

			var uri = item as Uri;

			// Items that are neither strings nor Uris are skipped.
			if (uri == null)
			{
				return;
			}

			var image = new Image
			{
				Source = new BitmapImage(uri),
				Width = 10,
				Height = 10,
				Visibility = Visibility.Visible,
			};

			Inlines.Add(new InlineUIContainer(image));
		}

		/// <summary>
		/// For key "Welcome" the path is Resources.Welcome on the TerminalLocalization resource
		/// object. OneWay lets the text follow that source if it raises change notifications.
		/// </summary>
		private static Binding CreateBinding(string key)
		{
			var binding = new Binding
			{
				Mode = BindingMode.OneWay,
				Source = Application.Current.Resources["TerminalLocalization"],
				Path = new PropertyPath("Resources." + key),
			};

			return binding;
		}

		#endregion
	}
}
