/*
 * Groups default templates for the channel-style drawing tools and exposes them through explicit
 * interface-typed properties that return the same instances. The constructor gives each tool a
 * fresh template, so no two tools share one object.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class ChannelObjectTemplates : IChannelObjectTemplates
    {
        public ChannelObjectTemplate RegressionLine { get; set; }
        public DeviationChannelTemplate StandardDeviationChannel { get; set; }
        public DeviationChannelTemplate StandardErrorChannel { get; set; }
        public ExtendingChannelTemplate RaffRegressionChannel { get; set; }
        public ExtendibleLineTemplate EquidistantChannel { get; set; }
        public AndrewsPitchforkTemplate AndrewsPitchfork { get; set; }

        IChannelObjectTemplate IChannelObjectTemplates.RegressionLine { get { return RegressionLine; } }
        IDeviationChannelTemplate IChannelObjectTemplates.StandardDeviationChannel {get { return StandardDeviationChannel; }}
        IDeviationChannelTemplate IChannelObjectTemplates.StandardErrorChannel {get { return StandardErrorChannel; }}
        IExtendingChannelTemplate IChannelObjectTemplates.RaffRegressionChannel {get { return RaffRegressionChannel; }}
        IExtendibleLineTemplate IChannelObjectTemplates.EquidistantChannel { get { return EquidistantChannel; } }
        /// <summary>
        /// The pitchfork is exposed as IFibonacciTimeExtensionTemplate, the interface
        /// AndrewsPitchforkTemplate implements.
        /// </summary>
        IFibonacciTimeExtensionTemplate IChannelObjectTemplates.AndrewsPitchfork { get { return AndrewsPitchfork; } }

        public ChannelObjectTemplates()
        {
            RegressionLine = new ChannelObjectTemplate();
            StandardDeviationChannel = new DeviationChannelTemplate();
            // The two deviation channels share a type and differ only in the colour set here; the
            // standard deviation channel keeps the type's default colour.
            StandardErrorChannel = new DeviationChannelTemplate { Color = Color.FromArgb(255, 128, 0) };
            // The Raff channel overrides only the colour; its other settings come from
            // ExtendingChannelTemplate's own defaults.
            RaffRegressionChannel = new ExtendingChannelTemplate { Color = Color.FromArgb(128, 0, 0) };
            EquidistantChannel = new ExtendibleLineTemplate();
            AndrewsPitchfork = new AndrewsPitchforkTemplate(); 
        }
    }
}
