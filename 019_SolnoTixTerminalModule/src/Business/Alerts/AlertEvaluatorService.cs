/*
 * Checks a chart's alert-bearing objects against its data on each tick and publishes a message for
 * every alert that fires. OnTick returns at once when there are no bars. Otherwise it filters
 * holders through IsEvaluationRequired, lets the shared AlertEvaluatorVisitor collect matches,
 * passes each match to ProcessMatches, and then resets the visitor. The visitor's match list is
 * the state shared across these steps, so processing has to finish before Reset is called.
 */
using System;
using IxneDor.Collections;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Notifications.Messages;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
using Prism.Events;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Alerts;

namespace SolnoTix.TerminalModule.Business.Alerts
{
    public class AlertEvaluatorService : IAlertEvaluatorService
    {
        /// <summary>
        /// One visitor instance is reused on every tick; its Matches are read after all holders
        /// have been visited.
        /// </summary>
        private readonly AlertEvaluatorVisitor _visitor;
        private readonly ITerminalChartViewModel _model;
        private readonly ITemplateService _templateService;
        private readonly AlertActivityChangedEvent _alertActivityChangedEvent;

        public AlertEvaluatorService(
            ITerminalChartViewModel model,
            IServiceLocator serviceLocator,
            IEventAggregator eventAggregator)
        {
            _model = model;
            _templateService = serviceLocator.Resolve<ITemplateService>();
            _alertActivityChangedEvent = eventAggregator.GetEvent<AlertActivityChangedEvent>();
            _visitor = new AlertEvaluatorVisitor(model, serviceLocator);
        }

        public void OnTick()
        {
            if (_model.Bars.IsEmpty())
            {
                return;
            }

            IChartTemplate template = _templateService.GetTemplate();
            _model.Objects.ForEach<IAlertHolder>(e => IsEvaluationRequired(e, template), p => p.Accept(_visitor));
            _visitor.Matches.ForEach(ProcessMatches);
            _visitor.Reset();
        }

        /// <summary>
        /// A per-alert setting overrides the template value. For example, IsEnabled null with the
        /// template enabled means the alert is evaluated, while an alert with Recurrency Once that
        /// already has IsTriggered set is skipped. A null holder is never evaluated.
        /// </summary>
        private static bool IsEvaluationRequired(IAlertHolder alertHolder, IChartTemplate template)
        {
            if (alertHolder == null)
            {
                return false;
            }

            IAlertHolderTemplate alertHolderTemplate = alertHolder.GetAlertTemplate(template);
            if (!(alertHolder.Alert.IsEnabled ?? alertHolderTemplate.IsEnabled))
            {
                return false;
            }

            if((alertHolder.Alert.Recurrency ?? alertHolderTemplate.Recurrency) == AlertRecurrency.Once)
            {
                return !alertHolder.Alert.IsTriggered;
            }

            return true;
        }

        /// <summary>
        /// The alert is marked triggered before the market check, so a Once alert stops being
        /// evaluated even on a chart without a market, where no message is built.
        /// </summary>
        private void ProcessMatches(AlertMatchInfo match)
        {
            ChartObjectBase chartObject = match.Object;
            ((IAlertHolder)chartObject).Alert.IsTriggered = true;

            if (_model.Market == null)
            {
                return;
            }

            ChartAlertMessage message = new ChartAlertMessage(_model.Market, _model.SelectedInterval, chartObject, match.Levels);
            _alertActivityChangedEvent.Publish(message);
        }
    }
}
