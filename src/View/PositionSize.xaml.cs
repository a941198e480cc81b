/*
 * Numeric spinner whose plus and minus buttons change the two-way bound IsValue, clamped to
 * MinValue and MaxValue. Pressing a button applies one step at once, stores that step in
 * _tickTimerAction and starts a DispatcherTimer. While the button is held, Timer_Tick repeats the
 * action, speeds up the interval and enlarges the step. The button's left mouse-up stops the
 * timer.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace hc_browser_Settings2.View
{
    /// <summary>
    ///     Interaktionslogik für PositionSize.xaml
    /// </summary>
    public partial class PositionSize
    {
        /// <summary>
        /// Registered as "IsValue", the name that XAML bindings use.
        /// </summary>
        public static readonly DependencyProperty IsValueProperty =
            DependencyProperty.Register("IsValue", typeof(double), typeof(PositionSize),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// A single timer is created in the constructor and reused by every press; each press
        /// resets its interval, the tick counter and the step.
        /// </summary>
        readonly DispatcherTimer _timer;
        double _maxValue = 500.0;
        private double _minValue = -10.0;
        /// <summary>
        /// Working step for the current press: it starts at _stepValue and is doubled by Timer_Tick
        /// the longer the button is held.
        /// </summary>
        private double _currentStepValue = 1;
        private double _stepValue = 1;
        int _ticksCount;
        private Action _tickTimerAction;

        public PositionSize()
        {
            InitializeComponent();

            _timer = new DispatcherTimer();
            _timer.Tick += Timer_Tick;
        }

        public double IsValue
        {
            get { return (double)GetValue(IsValueProperty); }
            set { SetValue(IsValueProperty, value); }
        }

        /// <summary>
        /// These are plain CLR properties, not dependency properties, so XAML can set them to fixed
        /// values but cannot bind them.
        /// </summary>
        public double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public double StepValue
        {
            get { return _stepValue; }
            set { _stepValue = value; }
        }

        private void Button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _timer.Stop();
        }

        private void ButtonPlus_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _timer.Interval = TimeSpan.FromMilliseconds(50);
            _timer.Start();
            _ticksCount = 0; _currentStepValue = _stepValue;
            _tickTimerAction = () =>
            {
                if (IsValue <= _maxValue)
                {
                    IsValue += _currentStepValue;
                    // Clamps after stepping: with IsValue 499.5, step 1 and max 500, the sum 500.5
                    // becomes 500.
                    if (IsValue > _maxValue) IsValue = _maxValue;
                }
                else
                    IsValue = _maxValue;
            };
            _tickTimerAction();
        }

        private void ButtonMinus_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _timer.Interval = TimeSpan.FromMilliseconds(50);
            _timer.Start();
            _ticksCount = 0; _currentStepValue = _stepValue;
            _tickTimerAction = () =>
            {
                if (IsValue > _minValue)
                {
                    IsValue -= _currentStepValue;
                    // With IsValue -9.5, step 1 and min -10, the result -10.5 is clamped to -10.
                    if (IsValue < _minValue) IsValue = _minValue;
                }
                else
                    IsValue = _minValue;
            };
            _tickTimerAction();
        }

        /// <summary>
        /// wird anfangs alle 50 ms aufgerufen.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="a"></param>
        void Timer_Tick(object s, EventArgs a)
        {
            // The first ten ticks only count and give a hold delay, so the action first repeats on
            // the 11th tick, about 550 ms after the press.
            if (_ticksCount >= 10)
                _tickTimerAction();

            _ticksCount++;

            if (_ticksCount == 10)
                _timer.Interval = TimeSpan.FromMilliseconds(50);

            // Nach 15 mal 50 ms geht es mit 20 ms weiter
            if (_ticksCount == 15)
                _timer.Interval = TimeSpan.FromMilliseconds(20);

            // The step doubles at counts 20, 25, 35 and 45 and is rounded to two decimals: a step
            // of 0.25 grows to 0.5, 1, 2 and finally 4.
            if (_ticksCount == 20) _currentStepValue = Math.Round(_currentStepValue * 2, 2);

            if (_ticksCount == 25) _currentStepValue = Math.Round(_currentStepValue * 2, 2);


            if (_ticksCount == 35) _currentStepValue = Math.Round(_currentStepValue * 2, 2);

            if (_ticksCount == 45) _currentStepValue = Math.Round(_currentStepValue * 2, 2);
        }
    }
}
