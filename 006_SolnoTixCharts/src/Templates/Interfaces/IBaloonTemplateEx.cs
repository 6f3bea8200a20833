/*
 * Balloon template that also states where the balloon is placed.
 */
namespace SolnoTix.Charts.Templates.Interfaces
{
    public interface IBaloonTemplateEx : IBalloonTemplate, IBalloonBaseTemplate
    {
        BalloonPlacement Placement { get; }
    }
}
