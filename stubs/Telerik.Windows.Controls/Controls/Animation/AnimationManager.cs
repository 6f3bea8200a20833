// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the animation manager.
namespace Telerik.Windows.Controls.Animation
{
    /// <summary>
    /// Switches the controls' animations.
    /// </summary>
    public static class AnimationManager
    {
        /// <summary>
        /// Whether controls animate; nothing animates here.
        /// </summary>
        public static bool IsGlobalAnimationEnabled { get; set; } = true;
    }
}
