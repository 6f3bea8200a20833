/*
 * Represents a whole chart template: style sections (object, bar-type, appearance and label
 * templates) plus a snapshot of the chart's indicators, trading systems, frames and their chart
 * objects. The constructor builds default sections and empty state arrays. SaveState later
 * overwrites those arrays from a live chart view model. IsDirty combines the object's own flag
 * with the appearance section's, and IsPredefined decides whether all layers start visible.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Services.Indicators.DTO;
using SolnoTix.Charts.Templates.Implementation.Bars;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Templates.Implementation
{
    public sealed class ChartTemplate : ObjectBase,IChartTemplate
    {
        /// <summary>
        /// Set only by the constructor and skipped by XmlSerializer. A template built through the
        /// parameterless constructor, as XML deserialization does, therefore reports false.
        /// </summary>
        [XmlIgnore]
        public bool IsPredefined { get; private set; }


        public ChartObjectTemplates ChartObjects { get; set; }

        
        public BarTypesTemplates ChartTypes { get; set; }

        public AppearanceTemplates AppearanceTemplates { get; set; }

        public Templates.Implementation.LabelsTemplates LabelsTemplates { get; set; }



        public List<ChartLayerType> VisibleLayers { get; set; }
        public TradingSystemState[] TradingSystems { get; set; }

        public IndicatorState[] Indicators { get; set; }

        public IndicatorObject[] IndicatorObjects { get; set; }

        public TradingSystemObject[] TradingSystemObjects { get; set; }

        public IndicatorBalloonObject[] IndicatorBalloonObjects { get; set; }

        public TradingSystemBalloonObject[] TradingSystemBalloonObjects { get; set; }

        public FrameState[] Frames { get; set; }

        /// <summary>
        /// Checks AppearanceTemplates directly in addition to the base flag, so a change reported
        /// by the appearance section makes the whole template report dirty too.
        /// </summary>
        public override bool IsDirty
        {
            get { return base.IsDirty || AppearanceTemplates.IsDirty; }
        }

        /// <summary>
        /// Replaces every state array with fresh results from model and leaves the style sections
        /// untouched. Chart objects are picked from model.Objects by runtime type with OfType,
        /// which skips nulls and objects of other types.
        /// </summary>
        public void SaveState(SolnoTix.Charts.Interfaces.IInstrumentChartViewModel model)
        {
            Indicators = model.IndicatorRunner.GetState();
            TradingSystems = model.TradingSystemRunner.GetState();
            // Every saved trading-system state gets AutoTradeEnabled set to false, so the template
            // stores them with auto trading off whatever the live chart had.
            TradingSystems.ForEach(e => e.AutoTradeEnabled = false);

            Frames = FrameStateHelper.GetState(model.Frames);
            
            IndicatorObjects = model.Objects.OfType<IndicatorObject>().ToArray();
            TradingSystemObjects = model.Objects.OfType<TradingSystemObject>().ToArray();
            
            TradingSystemBalloonObjects = model.Objects.OfType<TradingSystemBalloonObject>().ToArray();
            IndicatorBalloonObjects = model.Objects.OfType<IndicatorBalloonObject>().ToArray();
        }

        IList<ChartLayerType> IChartTemplate.VisibleLayers
        {
            get
            {
                return VisibleLayers;
            }
        }

        IChartObjectTemplates IChartTemplate.ChartObjects
        {
            get { return ChartObjects; }
        }

        IBarTypesTemplates IChartTemplate.ChartTypes
        {
            get { return ChartTypes; }
        }

        IAppearanceTemplates IChartTemplate.AppearanceTemplates
        {
            get { return AppearanceTemplates; }
        }

        ILabelsTemplates IChartTemplate.LabelsTemplates
        {
            get { return this.LabelsTemplates; }
        }

        public ChartTemplate():this(false)
        {
            
        }

        public ChartTemplate(bool isPredefined)
        {

            IsPredefined = isPredefined;

           
            LabelsTemplates = new LabelsTemplates();
            ChartObjects = new ChartObjectTemplates();
            ChartTypes = new BarTypesTemplates();
            AppearanceTemplates = new AppearanceTemplates();

            // A new template starts with a single Bars frame sized by a star height of 1, i.e. a
            // proportional share of the space. With one such frame it gets all of it; two star
            // frames of 1 would split it in half.
            Frames = new[] { new FrameState { Type = SolnoTix.Charts.Interfaces.FrameType.Bars, HeightType = GridUnitType.Star, HeightValue = 1 } };
            // Empty arrays rather than null let callers enumerate the state of a fresh template
            // without null checks.
            TradingSystems = new TradingSystemState[0];
            Indicators = new IndicatorState[0];
            IndicatorObjects = new IndicatorObject[0];
            TradingSystemObjects = new TradingSystemObject[0];

            TradingSystemBalloonObjects = new TradingSystemBalloonObject[0];
            IndicatorBalloonObjects = new IndicatorBalloonObject[0];
            // A predefined template starts with every ChartLayerType value visible; a user
            // template starts with none.
            VisibleLayers = IsPredefined ? new List<ChartLayerType>(EnumHelper.GetValues<ChartLayerType>()) : new List<ChartLayerType>();

            
        AddChild(AppearanceTemplates);
            // Enabled only after every default above has been assigned.
            TrackIsDirty = true;
        }
    }
}
