/*
 * Line template that adds a balloon, created with blue and light-blue colours, and exposes it
 * through the interface member spelled Baloon.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class ChartLineWithBaloonTemplate : ChartLineTemplate, IChartLineWithBalloonTemplate
    {
        public BalloonTemplate Balloon { get; set; }
        IBalloonTemplate IChartLineWithBalloonTemplate.Baloon { get { return Balloon; } }

        public ChartLineWithBaloonTemplate()
        {
            Balloon = new BalloonTemplate(Color.Blue, Color.LightBlue);
        }
    }
}
