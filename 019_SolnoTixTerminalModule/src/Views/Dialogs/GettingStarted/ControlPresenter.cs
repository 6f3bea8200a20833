#region using directives

using System;
using System.Windows;
using System.Windows.Controls;

using IxneDor;

#endregion

namespace SolnoTix.TerminalModule.Views.Dialogs.GettingStarted
{

  /// <summary>
  /// Presents a control resolved from the given content type.
  /// </summary>
  public class ControlPresenter : Grid
  {

    #region Public Properties

    /// <summary>
    /// Gets or sets the type of the content to present.
    /// </summary>
    public Type Content
    {
      get { return (Type)GetValue(ContentProperty); }
      set { SetValue(ContentProperty, value); }
    }

    #endregion

    #region * Fields

    /// <summary>
    /// Gets The content property.
    /// </summary>
    public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(Type),
          typeof(ControlPresenter), new PropertyMetadata(null, OnContentChanged));

    #endregion

    #region * Methods

    /// <summary>
    /// Initializes a new instance of the <see cref="ControlPresenter" /> class.
    /// </summary>
    public ControlPresenter()
    {
      // Clearing on unload releases the view so it can be placed in another parent.
      this.Unloaded += ControlPresenter_Unloaded;
      this.Loaded += ControlPresenter_Loaded;
    }

    /// <summary>
    /// Handles the Loaded event of the ControlPresenter control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
    private void ControlPresenter_Loaded(object sender, RoutedEventArgs e)
    {

      // Unloaded clears the children, so this rebuilds the view when the panel is shown again; the
      // check avoids doing so when the property change already built it.
      if(Children.Count == 0)
      {
        OnContentChanged(Content);
      }
    }

    /// <summary>
    /// Handles the Unloaded event of the ControlPresenter control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
    private void ControlPresenter_Unloaded(object sender, RoutedEventArgs e)
    {
      // Clear the control
      Children.Clear();
    }

    /// <summary>
    /// Called when the content property changes.
    /// </summary>
    /// <param name="d">The presenter whose content changed.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
    private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((ControlPresenter)d).OnContentChanged(e.NewValue as Type);
    }

    /// <summary>
    /// Called when [content changed].
    /// </summary>
    /// <param name="content">The content.</param>
    private void OnContentChanged(Type content)
    {
      // Clearing first means a null type, or one that does not resolve to a FrameworkElement,
      // leaves the panel empty rather than showing the previous view.
      this.Children.Clear();

      if(content == null)
      {
        return;
      }

      // The locator may return a shared instance, which is why its parent is checked below.
      var newContent = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance(content) as FrameworkElement;

      if(newContent == null)
      {
        return;
      }

      // A WPF element can have only one logical parent, so an instance already shown elsewhere
      // cannot be added here; a new one is built from its type, which needs a public parameterless
      // constructor.
      if(newContent.Parent != null)
      {
        newContent = Activator.CreateInstance(newContent.GetType()) as FrameworkElement;
      }

      if(newContent != null)
      {
        this.Children.Add(newContent);
      }
    }

    #endregion

  }

}
