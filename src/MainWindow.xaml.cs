/*
 * Main settings window: it makes sure a session exists, creating default browser data when none
 * can be read, then loads the browser data list and keeps a copy as the baseline for change
 * detection. The constructor connects three parts: the browser pipe control, the navigation
 * toolbar model and the edit view model. Selection changes, edits and toolbar commands travel over
 * the pipe. Live view hides this window, shows a LiveWindow and docks the browser window into it
 * until the owner closes. Closing or saving compares the edited list against the baseline.
 */
#pragma warning disable IDE0001
#pragma warning disable IDE0060

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using brarenex.browser.Settings;
using hc_browser_Settings2.Helper.WindowCtr;
using hc_browser_Settings2.ViewModel;
using hc_browser_Settings2.ViewModel.PopUp;

namespace hc_browser_Settings2
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow
	{
		private List<BrowserData> _browserDatas;
		private List<BrowserData> _oldBrowserDatas;
		private readonly EmbeddedEditViewM _embeddedEditViewM;

		public MainWindow()
		{
			InitializeComponent();

			if (SettingsCtrl.ReadSessionFromFile() == null)
			{
				SettingsCtrl.CreateDefaultBrowserData();
			}

			new WindowResizeAndMaximized(this)
													{
														EnableMaximized = false,
														EnableDoubleClickToCenter = true
													};
																		
			Activated += (_, _) => WindowActive.Visibility = Visibility.Visible;
			Deactivated += (_, _) => WindowActive.Visibility = Visibility.Hidden;

			InitPopUpMessageBox();

			var browserSettingsPipeCtrl = new BrowserSettingsPipeCtrl { BrowserName = "hc_browser" };
			var embeddedSplitViewM = new EmbeddedSplitViewM();

			DataContext = this;

			var navigationToolBarViewM = new NavigationToolBarViewM
			{
				NavigationCmdAction = browserSettingsPipeCtrl.SendNavigationCtrl
			};

			browserSettingsPipeCtrl.NavigationStateAction = navigationToolBarViewM.SetProperty;
			// The profile the browser reports becomes the selected list entry.
			browserSettingsPipeCtrl.SettingsChangeAction = data =>
				CollectionViewSource.GetDefaultView(_embeddedEditViewM.EmbeddedSettingViewMList)
					.MoveCurrentTo(_embeddedEditViewM.EmbeddedSettingViewMList.FirstOrDefault(s => s.BrowserInfo.Id == data.BrowserInfo.Id));

			_browserDatas = SettingsCtrl.ReadListBrowserSettingsFromFile().ToList();
			// Baseline that CompareBrowserData, and through it SaveCommand and OnWindowClose,
			// measures edits against; Save refreshes it.
			_oldBrowserDatas = SettingsCtrl.CopyBrowserDataList(_browserDatas);

			_embeddedEditViewM = new EmbeddedEditViewM(_browserDatas);

			_embeddedEditViewM.BrowserDataChangedEvent += (_, _) =>
			{
				// With no profile selected there is nothing to write, so no settings are sent.
				if (_embeddedEditViewM.EmbeddedSettingViewM == null)
				{
					return;
				}

				browserSettingsPipeCtrl.SendSettings(_embeddedEditViewM.WriteBrowserData());
			};

			// Runs each time a different profile becomes current; a null model just clears the
			// detail pane of the split view.
			_embeddedEditViewM.SwitchEmbeddedSettingsViewMEvent += (_, embeddedViewM) =>
			{
				if (embeddedViewM == null)
				{
					embeddedSplitViewM.EmbeddedSettingViewM = null;
					return;
				}

				embeddedSplitViewM.EmbeddedSettingViewM = embeddedViewM;
				// These actions are set again on every switch, so each one acts on the profile
				// that is current at that moment.
				embeddedViewM.EmbeddedSettingBrowserViewM.CacheClearAction = () =>
				{
					browserSettingsPipeCtrl.SendCtrl("ClearBrowserCache");
					// The cache flag is read again from disk after the clear command, so the view
					// reflects the result.
					embeddedViewM.EmbeddedSettingBrowserViewM.ExistCache = SettingsCtrl.ExistBrowserCache(embeddedViewM.BrowserInfo);
				};

				embeddedViewM.EmbeddedSettingBrowserViewM.SetUrlFunc = () => navigationToolBarViewM.Url;
				embeddedViewM.EmbeddedSettingBrowserViewM.SetUrlToNavigationAction = url => browserSettingsPipeCtrl.SendNavigationCtrl(NavigationCmd.Navigate, url);

				embeddedViewM.EmbeddedSettingBrowserViewM.ExistCache = SettingsCtrl.ExistBrowserCache(embeddedViewM.BrowserInfo);

				// Live view: look up the browser's window handle, show the live window in place of
				// this one, then dock the browser window into it.
				embeddedViewM.LiveViewClickAction = async b =>
				{
					try
					{
						embeddedViewM.EmbeddedSettingWindowViewM.BrowserWindowHandle =
							await Helper.DockWindow.FindWindowHandleViaProcess(browserSettingsPipeCtrl.BrowserName);
					}
					catch (Exception e)
					{
						// Without a browser window there is nothing to dock; the live view still opens.
						Logger.WriteError("LiveView", e);
					}

					embeddedViewM.IsLiveView = true;
					var liveWindow = new LiveWindow(navigationToolBarViewM, embeddedViewM);
					liveWindow.Show();
					Hide();

					var dockWindow = new Helper.DockWindow(embeddedViewM.EmbeddedSettingWindowViewM.BrowserWindowHandle);
					// When the live window closes, the browser is undocked and closed and the
					// cache flag is refreshed. The URL the toolbar last showed is kept unless the
					// profile has a fixed URL, and then this window returns.
					dockWindow.OnCloseOwnerAction += (_, _) =>
					{
						dockWindow.UnDockOwner();
						SettingsCtrl.CloseBrowser();
						embeddedViewM.EmbeddedSettingBrowserViewM.ExistCache = SettingsCtrl.ExistBrowserCache(embeddedViewM.BrowserInfo);

						if (embeddedViewM.EmbeddedSettingBrowserViewM.BrowserSettings.FixedUrl == false)
						{
							embeddedViewM.EmbeddedSettingBrowserViewM.BrowserSettings.Url = navigationToolBarViewM.Url;
						}

						embeddedViewM.IsLiveView = false;
						Show();
					};
					// This handle is read after liveWindow.Show(), because WindowInteropHelper
					// returns a zero handle until the window has been created.
					dockWindow.ParentWindowHandle = new WindowInteropHelper(liveWindow).Handle;
					dockWindow.DockOwner();
				};
			};

			// The profile already current at start raises no CurrentChanged, so it takes the
			// selection path here, once the handler above is subscribed.
			_embeddedEditViewM.SelectionChangedHandler(null, EventArgs.Empty);

			embeddedSplitViewM.EmbeddedEditView = _embeddedEditViewM;

			SplitViewUc.DataContext = embeddedSplitViewM;
		}

		private void InitPopUpMessageBox()
		{
			PopUpMessageBoxViewMStatic.Caption = "Configuration has been changed. Save settings?";
			PopUpMessageBoxViewMStatic.Description = "Browser Settings";
			PopUpMessageBoxViewMStatic.RightBtnTxt = "Save";
			PopUpMessageBoxViewMStatic.LeftBtnTxt = "Cancel";
			// Save writes to the file before the window closes; Cancel closes without saving.
			PopUpMessageBoxViewMStatic.BtnRightAction = () =>
			{
				Save();
				CloseApp();
			};
			PopUpMessageBoxViewMStatic.BtnLeftAction = CloseApp;
		}

		private void OnWindowClose(object sender, MouseButtonEventArgs e)
		{
			// Unchanged data closes at once; otherwise the pop-up's buttons decide between saving
			// and discarding.
			if (CompareBrowserData())
			{
				CloseApp();
			}
			else
			{
				PopUpMessageBoxViewMStatic.IsVisible = true;
			}
		}

		/// <summary>
		/// A new command is built on each read; it can execute only while the edits differ from the
		/// baseline.
		/// </summary>
		public ICommand SaveCommand => new RelayCommand(_ => Save(), _ => CompareBrowserData() == false);

		public void Save()
		{
			// The file is written from a second call to WriteToBrowserDataList, and the baseline
			// is then copied from the first result. After this, CompareBrowserData returns true
			// until the next edit.
			_browserDatas = _embeddedEditViewM.WriteToBrowserDataList();
			SettingsCtrl.WriteBrowserSettingsToFile(_embeddedEditViewM.WriteToBrowserDataList());
			_oldBrowserDatas = SettingsCtrl.CopyBrowserDataList(_browserDatas);
		}

		public void CloseApp()
		{
			// Unused user data is deleted on every close path, whether or not the user saved.
			SettingsCtrl.DeleteAllUnUsedUserData();
			Close();
		}

		public bool CompareBrowserData()
		{
			// Compares the per-item hash codes from BrowserDataComparer in list order, so count
			// and order both matter. For example, a baseline [A, B] against a current list [B, A]
			// counts as changed.
			return _oldBrowserDatas.Select(s => BrowserData.BrowserDataComparer.GetHashCode(s))
				.SequenceEqual(_embeddedEditViewM.WriteToBrowserDataList().Select(s => BrowserData.BrowserDataComparer.GetHashCode(s)));
		}
	}
}
