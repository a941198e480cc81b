/*
 * Edit window that shows its WindowActive indicator only while it is active and not minimized, and
 * closes from a custom close button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using hc_browser_Settings2.Helper.WindowCtr;

namespace hc_browser_Settings2.View
{
	/// <summary>
	///     Interaction logic for EmbeddedEditWindow.xaml
	/// </summary>
	public partial class EmbeddedEditWindow
	{
		public EmbeddedEditWindow()
		{
			InitializeComponent();
			new WindowResizeAndMaximized(this);

			// Activation, deactivation and state changes all run the same check, so the indicator
			// stays in step with each of them.
			Activated += WindowStateChanged;
			Deactivated += WindowStateChanged;
			StateChanged += WindowStateChanged;
		}

		private void WindowStateChanged(object sender, System.EventArgs e)
		{
			WindowStateChanged();
		}

		private void WindowStateChanged()
		{
			if (IsActive)
			{
				WindowActive.Visibility = Visibility.Visible;
				// An active but minimized window still hides the indicator.
				if (WindowState == WindowState.Minimized)
				{
					WindowActive.Visibility = Visibility.Hidden;
				}
			}
			else
			{
				WindowActive.Visibility = Visibility.Hidden;
			}
		}

		private void CloseBtn_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			Close();
		}
	}
}
