/*
 * Drives the vertical scroll bar of one chart frame. On each YCentralOffsetChangedEvent, and once
 * at construction, it reads the frame's centre offset and the view height. It then widens the
 * scroll range so it covers at least half the height either side of zero plus the current offset,
 * and sets the step to one hundredth of that range. Setting Value also writes the offset back to
 * the display settings for this frame, so user scrolling and the stored offset stay in step.
 */
using System;
using System.Windows;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.ViewModels
{
    public class YScrollViewModel : ViewModelBase
    {
        private readonly IFrame _frame;
        private readonly IDisplaySettingsService _displaySettingsService;
        private readonly ISizeService _sizeService;
        private Visibility _visibility;
        private decimal _minValue;
        private decimal _maxValue;
        private decimal _value;
        private decimal _changeStep;

        public Visibility Visibility
        {
            get { return _visibility; }
            set { Set(ref _visibility, value, "Visibility"); }
        }

        public decimal MinValue
        {
            get { return _minValue; }
            set { Set(ref _minValue, value, "MinValue"); }
        }

        public decimal MaxValue
        {
            get { return _maxValue; }
            set { Set(ref _maxValue, value, "MaxValue"); }
        }

        public decimal Value
        {
            get { return _value; }
            set
            {
                Set(ref _value, value, "Value");
                // Runs on every set, including the set made inside OnYCentralOffsetChanged, which
                // writes back the offset just read.
                _displaySettingsService.SetCenterOffsetY(value, _frame.Id);
            }
        }

        public decimal ChangeStep
        {
            get { return _changeStep; }
            set { Set(ref _changeStep, value, "ChangeStep"); }
        }

        public YScrollViewModel(
            IEventAggregator eventAggregator,
            ISizeService sizeService,
            IFrame frame,
            IDisplaySettingsService displaySettingsService)
        {
            _sizeService = sizeService;
            _frame = frame;
            _displaySettingsService = displaySettingsService;
            eventAggregator.GetEvent<YCentralOffsetChangedEvent>().Subscribe(OnYCentralOffsetChanged);

            OnYCentralOffsetChanged(null);
        }

        private void OnYCentralOffsetChanged(object obj)
        {
            var half = _sizeService.GetHeight() / 2;
            var offset = _displaySettingsService.GetCenterOffsetY(_frame.Id, true);

            // The range only grows: previous MinValue and MaxValue are kept unless auto-size
            // resets them to zero. E.g. height 400 gives half 200; with offset 250 and a previous
            // range of 0 to 0, min is -200 and max is 250.
            var min = Math.Min(Math.Min(MinValue, -half), offset);
            var max = Math.Max(Math.Max(MaxValue, half), offset);
            Value = offset;
            // One hundredth of the range, 4.5 in the example above; computed before any auto-size
            // reset, so it uses the widened range.
            ChangeStep = Math.Abs(max - min) / 100.0m;

            // With auto-size on, the range collapses to zero and the bar disappears from layout.
            if (_displaySettingsService.GetAutoSizeYAxis())
            {
                MaxValue = MinValue = 0.0m;
                Visibility = Visibility.Collapsed;
            }
            else
            {
                // Only bar frames show the scroll bar; other frame types keep its space but hide
                // it.
                Visibility = _frame.Type == FrameType.Bars 
                    ? Visibility.Visible 
                    : Visibility.Hidden;
                MinValue = min;
                MaxValue = max;
            }   
        }
    }
}
