/*
 * Holds the state of a single app-wide pop-up message box as static properties. Each setter raises
 * StaticPropertyChanged so that views bound to the static members refresh. Button commands call
 * replaceable Action delegates that by default just hide the box. SetPopUP attaches a caller's
 * action to the left and right buttons and shows the box, but only while IsEnabled is true, and
 * the attached action turns IsEnabled off again after it runs.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace hc_browser_Settings2.ViewModel.PopUp
{
   public class PopUpMessageBoxViewMStatic
    {
        private static bool isEnabled;
        public static bool IsEnabled
        {
            get => isEnabled;
            set
            {
                SetProperty(ref isEnabled, value);
            } 
        }

        /// <summary>
        /// Shows the box directly, skipping the IsEnabled check and leaving the button actions as
        /// they are.
        /// </summary>
        public static ICommand ShowPopUp
        {
            get => new RelayCommand(
                param => IsVisible = true,
                param => true);
        }
        private static bool isVisible;
        public static bool IsVisible
        {
            get => isVisible;
            set 
            {
                SetProperty(ref isVisible, value);
            }
        }

        private static string description;
        public static string Description
        {
            get => description;
            set 
            {
                SetProperty(ref description, value);
            }
        }

        private static string caption = "Image Insight";
        public static string Caption
        {
            get => caption;
            set
            {
                SetProperty(ref caption, value);
            }
        }

        private static string leftBtnTxt = "Cancel";
        public static string LeftBtnTxt
        {
            get => leftBtnTxt;
            set
            {
                SetProperty(ref leftBtnTxt, value);
            }
        }
        private static string rightBtnTxt = "OK";
        public static string RightBtnTxt
        {
            get => rightBtnTxt;
            set
            {
                SetProperty(ref rightBtnTxt, value);
            }
        }
        private static double outerBackgroundOpacity = 0.8;
        public static double OuterBackgroundOpacity
        {
            get => outerBackgroundOpacity;
            set
            {
                SetProperty(ref outerBackgroundOpacity, value);
            }
        }

        /// <summary>
        /// All three actions hide the box by default. SetPopUP never touches BtnCloseAction, so
        /// closing neither runs the attached action nor clears IsEnabled.
        /// </summary>
        public static Action BtnRightAction { get; set; } = () => IsVisible = false;
        public static Action BtnLeftAction { get; set; } = () => IsVisible = false;
        public static Action BtnCloseAction { get; set; } = () => IsVisible = false;
        public static ICommand BtnLeftCommand
        {
            // A new command is built on each get, so a click invokes whatever delegate the
            // property holds at that moment.
            get => new RelayCommand(
                param => BtnLeftAction(),
               param => true);
        }
        public static ICommand BtnRightCommand
        {
            get => new RelayCommand(
                param => BtnRightAction(),
               param => true);
        }
        public static ICommand CancelBtnCommand
        {
            get => new RelayCommand(
                param => BtnCloseAction(),
               param => true);
        }

        /// <summary>
        /// The combined delegate attached by the last SetPopUP call, kept so that the next call can
        /// remove exactly that sequence from both buttons.
        /// </summary>
        private static Action popUpAction;

        /// <summary>
        /// Returns false and changes nothing while IsEnabled is false. Otherwise appends the action
        /// to both button delegates in place of the one the previous call appended, so a click
        /// runs only the latest action.
        /// </summary>
        public static bool SetPopUP(Action action)
        {
            if (!IsEnabled)
            {
                return false;
            }

            BtnLeftAction -= popUpAction;
            BtnRightAction -= popUpAction;
            popUpAction = action;
            // Clearing IsEnabled gives one pop-up per enable: a second SetPopUP returns false
            // until IsEnabled is set true again. With the default delegates, a right click hides
            // the box, runs the action, then clears IsEnabled.
            popUpAction += () => IsEnabled = false;
            BtnLeftAction += popUpAction;
            BtnRightAction += popUpAction;
            IsVisible = true;
            return true;
        }

        protected static bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // For example, setting OuterBackgroundOpacity to 0.8 while it already holds 0.8
            // returns false and raises no event. CallerMemberName supplies the calling property's
            // name as propertyName.
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnChanged(propertyName);
            return true;
        }

        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

        protected static void OnChanged([CallerMemberName] string propertyName = null)
        {
            StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(propertyName));
        }
    }
}
