/*
 * Provides a message-box style control whose caption, description, button texts, button
 * visibilities, button commands and backdrop opacity are dependency properties, so a host can set
 * or bind them from XAML. The private click and mouse handlers turn presses on the inner elements
 * into the public LeftBtnClick, RightBtnClick and CloseBtnClick events, with the control itself as
 * sender. Commands and events sit side by side, so a host can react through either or both.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace hc_browser_Settings2.View
{
    /// <summary>
    /// Логика взаимодействия для UcMessageBox.xaml
    /// </summary>
    public partial class UcMessageBox : UserControl
    {

        //#####################################################################################################################
        #region Отображение свойств:
        //#####################################################################################################################

        public static readonly DependencyProperty MyOuterBackgroundOpacity =
            DependencyProperty.Register("OuterBackgroundOpacity", typeof(double), typeof(UcMessageBox), new FrameworkPropertyMetadata(0.8));
        /// <summary>
        /// Defaults to 0.8 when neither set nor bound. The wrapper only forwards to GetValue and
        /// SetValue, because WPF bindings and styles read and write the registered property
        /// directly and skip the wrapper.
        /// </summary>
        public double OuterBackgroundOpacity { get => (double)GetValue(MyOuterBackgroundOpacity); set => SetValue(MyOuterBackgroundOpacity, value); }


        /// <summary>
        /// Each field is named with a My prefix, but the property is registered as
        /// CloseBtnVisibility. Bindings and XAML attributes use the registered name, which must
        /// stay equal to the wrapper's name.
        /// </summary>
        public static readonly DependencyProperty MyCloseBtnVisibility =
            DependencyProperty.Register("CloseBtnVisibility", typeof(Visibility), typeof(UcMessageBox), new FrameworkPropertyMetadata(Visibility.Visible));
        public Visibility CloseBtnVisibility { get => (Visibility)GetValue(MyCloseBtnVisibility); set => SetValue(MyCloseBtnVisibility, value); }


        /// <summary>
        /// Like the other two visibility properties, this defaults to Visible, so all three buttons
        /// show unless the host collapses or hides them.
        /// </summary>
        public static readonly DependencyProperty MyLeftBtnVisibility =
            DependencyProperty.Register("LeftBtnVisibility", typeof(Visibility), typeof(UcMessageBox), new FrameworkPropertyMetadata(Visibility.Visible));
        public Visibility LeftBtnVisibility { get => (Visibility)GetValue(MyLeftBtnVisibility); set => SetValue(MyLeftBtnVisibility, value); }


        public static readonly DependencyProperty MyRightBtnVisibility =
            DependencyProperty.Register("RightBtnVisibility", typeof(Visibility), typeof(UcMessageBox), new FrameworkPropertyMetadata(Visibility.Visible));
        public Visibility RightBtnVisibility { get => (Visibility)GetValue(MyRightBtnVisibility); set => SetValue(MyRightBtnVisibility, value); }


        /// <summary>
        /// All three command properties default to null. A button bound to a null command still
        /// raises its click, so the events below fire whether or not a command is supplied.
        /// </summary>
        public static readonly DependencyProperty MyBtnLeftCommand =
            DependencyProperty.Register("BtnLeftCommand", typeof(ICommand), typeof(UcMessageBox), new UIPropertyMetadata(null));
        public ICommand BtnLeftCommand { get => (ICommand)GetValue(MyBtnLeftCommand); set => SetValue(MyBtnLeftCommand, value); }


        public static readonly DependencyProperty MyBtnRightCommand =
            DependencyProperty.Register("BtnRightCommand", typeof(ICommand), typeof(UcMessageBox), new UIPropertyMetadata(null));
        public ICommand BtnRightCommand { get => (ICommand)GetValue(MyBtnRightCommand); set => SetValue(MyBtnRightCommand, value); }


        public static readonly DependencyProperty MyBtnCancelCommand =
            DependencyProperty.Register("BtnCancelCommand", typeof(ICommand), typeof(UcMessageBox), new UIPropertyMetadata(null));
        public ICommand BtnCancelCommand { get => (ICommand)GetValue(MyBtnCancelCommand); set => SetValue(MyBtnCancelCommand, value); }


        /// <summary>
        /// Each text property defaults to its own property name as literal text. An unset Caption
        /// therefore shows the word "Caption" rather than an empty string.
        /// </summary>
        public static readonly DependencyProperty MyCaption =
            DependencyProperty.Register("Caption", typeof(String), typeof(UcMessageBox), new FrameworkPropertyMetadata("Caption"));
        public String Caption { get => (string)GetValue(MyCaption); set => SetValue(MyCaption, value); }


        public static readonly DependencyProperty MyDescription =
            DependencyProperty.Register("Description", typeof(String), typeof(UcMessageBox), new FrameworkPropertyMetadata("Description"));
        public String Description { get => (string)GetValue(MyDescription); set => SetValue(MyDescription, value); }


        public static readonly DependencyProperty MyTextButtonLeft =
            DependencyProperty.Register("TextButtonLeft", typeof(String), typeof(UcMessageBox), new FrameworkPropertyMetadata("TextButtonLeft"));
        public String TextButtonLeft { get => (string)GetValue(MyTextButtonLeft); set => SetValue(MyTextButtonLeft, value); }


        public static readonly DependencyProperty MyTextButtonRight =
            DependencyProperty.Register("TextButtonRight", typeof(String), typeof(UcMessageBox), new FrameworkPropertyMetadata("TextButtonRight"));
        public String TextButtonRight { get => (string)GetValue(MyTextButtonRight); set => SetValue(MyTextButtonRight, value); }



        #endregion



        //#####################################################################################################################
        #region События:
        //#####################################################################################################################

        public UcMessageBox()
        {
            // Builds the element tree declared in the companion XAML. The named inner elements
            // exist only after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Нажали левую кнопку.
        /// </summary>
        public event RoutedEventHandler LeftBtnClick;
        private void btn_Left_Click(object sender, RoutedEventArgs e)
        {
            // Re-raises with this control as sender in place of the inner button. The same event
            // args are passed on, so a subscriber that sets Handled changes the original routed
            // event. With no subscribers nothing happens.
            if (LeftBtnClick != null) LeftBtnClick(this, e);
        }

        /// <summary>
        /// Нажали правую кнопку.
        /// </summary>
        public event RoutedEventHandler RightBtnClick;
        private void btn_Right_Click(object sender, RoutedEventArgs e)
        {
            if (RightBtnClick != null) RightBtnClick(this, e);
        }

        /// <summary>
        /// Нажали кнопку закрытия формы (ПКМ).
        /// </summary>
        public event RoutedEventHandler CloseBtnClick;
        /// <summary>
        /// Raises CloseBtnClick for a mouse press of any button that reaches this handler. No
        /// button check is made here, and the MouseButtonEventArgs go out typed as RoutedEventArgs.
        /// </summary>
        private void MyMessageBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (CloseBtnClick != null) CloseBtnClick(this, e);
        }





        #endregion

    }
}
