/*
 * Holds start-up UI configuration and sizing helpers for dialogs. Init switches off Telerik
 * animations and overrides default dependency property metadata for ToolWindow, RadDocking and
 * Control. It should run once, before those controls are created, because the overrides only
 * change defaults for later instances and OverrideMetadata throws if called twice for the same
 * type. The dialog sizes are computed from the current work area each time they are read, so they
 * follow resolution changes. The drop-down helper closes the RadDropDownButton that contains a
 * clicked element.
 */
namespace GALVENO.UI.Helpers
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Animation;
    using Telerik.Windows.Controls.Docking;
    using Telerik.Windows.Controls.Navigation;
    using GALVENO.UI.Core;
    using GALVENO.UI.Docking;

    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
    public static class UiHelper
    {
        private const double MinSmallDialogWidth = 200;
        private const double MaxSmallDialogWidth = 400;
        private const double MaxMiddleDialogWidth = 700;

        [SuppressMessage("Microsoft.Design", "CA1715:IdentifiersShouldHaveCorrectPrefix", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "Reviewed. Suppression is OK here.")]
        public static void Init()
        {
            // Applies to all Telerik animations in the process, not only those in dialogs opened
            // later.
            AnimationManager.IsGlobalAnimationEnabled = false;

            // These three overrides give every ToolWindow a 3-unit clip corner, a light grey
            // opaque background and a taskbar entry unless a value is set locally.
            RadWindowInteropHelper.ClipMaskCornerRadiusProperty
                .OverrideMetadata(typeof(ToolWindow), new PropertyMetadata(new CornerRadius(3)));
            RadWindowInteropHelper.OpaqueWindowBackgroundProperty
                .OverrideMetadata(typeof(ToolWindow), new PropertyMetadata(Brushes.LightGray));
            RadWindowInteropHelper.ShowInTaskbarProperty
                .OverrideMetadata(typeof(ToolWindow), new PropertyMetadata(true));

            // New floating panes default to DockingHelper.DefaultSize and to a location from
            // Screen.GetCenterPosition for that size, both evaluated once, here.
            RadDocking.FloatingSizeProperty
                .OverrideMetadata(typeof(RadDocking), new PropertyMetadata(DockingHelper.DefaultSize));
            RadDocking.FloatingLocationProperty.OverrideMetadata(
                typeof(RadDocking),
                new PropertyMetadata(Screen.GetCenterPosition(DockingHelper.DefaultSize)));

            #region WORKAROUND: ToolTipService Show on disabled
            // Makes tooltips show on disabled controls for every Control-derived type that does
            // not set the property itself.
            System.Windows.Controls.ToolTipService.ShowOnDisabledProperty.OverrideMetadata(
                typeof(System.Windows.Controls.Control),
                new FrameworkPropertyMetadata(true));
            #endregion
        }

        public static double SmallDialogWidth
        {
            get
            {
                // One third of the work area width, clamped to 200..400. A width of 1920 gives
                // 640, capped to 400; 900 gives 300; 450 gives 150, raised to 200.
                var size = SystemParameters.WorkArea.Width / 3;
                return Math.Min(Math.Max(MinSmallDialogWidth, size), MaxSmallDialogWidth);
            }
        }

        public static double MiddleDialogWidth
        {
            get
            {
                // Half the work area width, clamped to 200..700. A width of 1920 gives 960, capped
                // to 700; 1000 gives 500.
                var size = SystemParameters.WorkArea.Width / 2;
                return Math.Min(Math.Max(MinSmallDialogWidth, size), MaxMiddleDialogWidth);
            }
        }

        public static double DialogHeight
        {
            // Half the work area height, with no clamp, so it scales linearly with the screen.
            get { return SystemParameters.WorkArea.Height / 2; }
        }

        public static double DialogMinHeight
        {
            // A quarter of the work area height, which is always half of DialogHeight.
            get { return SystemParameters.WorkArea.Height / 4; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed. Suppression is OK here.")]
        public static void CloseParentDropDownButton(object sender)
        {
            // A sender that is not a DependencyObject, or that is not inside a RadDropDownButton,
            // leaves button null and the call does nothing.
            var item = sender as DependencyObject;
            var button = item is DependencyObject ? item.ParentOfType<RadDropDownButton>() : null;
            if (button != null)
            {
                button.IsOpen = false;
            }
        }
    }
}
