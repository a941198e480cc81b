/*
 * Keeps an editable list of embedded browser entries, wrapping each BrowserData in an
 * EmbeddedSettingViewM and tracking the selected entry through the default collection view of that
 * list. Adding, deleting, moving and selection all work through the view's current item. After
 * each change the selected entry is copied into a new BrowserData and raised through
 * BrowserDataChangedEvent. Leaving rename mode replaces characters that are invalid in file names
 * and appends " doubling" while the name still matches another entry, ignoring case.
 * WriteToBrowserDataList rebuilds the caller's list in the current display order.
 */
using brarenex.browser.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace hc_browser_Settings2.ViewModel
{
    public class EmbeddedEditViewM : ViewModelBase
    {
        /// <summary>
        /// Default view over EmbeddedSettingViewMList; its current item is what moving, deleting
        /// and selection handling act on.
        /// </summary>
        private readonly ICollectionView collectionView;

        public event EventHandler<BrowserData>? BrowserDataChangedEvent;

        /// <summary>
        /// Same list instance the constructor receives; WriteToBrowserDataList clears and refills
        /// it in place, so the caller's reference sees the new contents.
        /// </summary>
        private List<BrowserData> lBrowserDataList;

        public List<BrowserData> BrowserDataList { get => lBrowserDataList; set => lBrowserDataList = value; }

        private ObservableCollection<EmbeddedSettingViewM> embeddedSettingViewList;

        public ObservableCollection<EmbeddedSettingViewM> EmbeddedSettingViewMList
        {
            get => embeddedSettingViewList; set => SetProperty(ref embeddedSettingViewList, value);
        }

        private EmbeddedSettingViewM embeddedSettingViewM;

        public EmbeddedSettingViewM EmbeddedSettingViewM
        {
            get => embeddedSettingViewM;
            set { SetProperty(ref embeddedSettingViewM, value); }
        }

        public event EventHandler<EmbeddedSettingViewM>? SwitchEmbeddedSettingsViewMEvent;

        /// <summary>
        /// The CurrentChanged handler is attached only after the view is built, so
        /// EmbeddedSettingViewM stays null until the current item first changes.
        /// </summary>
        public EmbeddedEditViewM(List<BrowserData> browserDataList)
        {
            BrowserDataList = browserDataList;
            EmbeddedSettingViewMList = new ObservableCollection<EmbeddedSettingViewM>();
            foreach (BrowserData browserData in BrowserDataList)
            {
                EmbeddedSettingViewMList.Add(new EmbeddedSettingViewM(browserData));
            }
            collectionView = CollectionViewSource.GetDefaultView(EmbeddedSettingViewMList);
            collectionView.CurrentChanged += SelectionChangedHandler;
        }

        /// <summary>
        /// Runs the same Edit as EditCommand and is enabled only while the view has a current
        /// entry.
        /// </summary>
        public ICommand TextBoxEnterCommand
        {
            get => new RelayCommand(a => Edit(), a => CanDelete());
        }

        public ICommand EditCommand
        {
            get => new RelayCommand(a => Edit(), a => CanDelete());
        }

        /// <summary>
        /// Leaves rename mode on the selected entry, committing its cleaned and de-duplicated name.
        /// </summary>
        public void Edit()
        {
            if (EmbeddedSettingViewM != null)
                EmbeddedSettingViewM = CloseRenameVisible(EmbeddedSettingViewM);
        }

        public ICommand RenameCommand
        {
            get => new RelayCommand(a => Rename(), a => CanDelete());
        }

        /// <summary>
        /// Only opens the title editor; the typed name is checked later, when CloseRenameVisible
        /// runs.
        /// </summary>
        public void Rename()
        {
            EmbeddedSettingViewM.TitleRenameVisible = true;
        }

        public ICommand AddCommand
        {
            get => new RelayCommand(a => Add(), a => true);
        }

        /// <summary>
        /// Commits any pending rename first, then appends a new entry, makes it current and opens
        /// its title editor.
        /// </summary>
        public void Add()
        {
            if (EmbeddedSettingViewM != null)
                EmbeddedSettingViewM = CloseRenameVisible(EmbeddedSettingViewM);
            BrowserData browserData = SettingsCtrl.CreateNewBrowserData();
            EmbeddedSettingViewM = new EmbeddedSettingViewM(browserData);
            EmbeddedSettingViewMList.Add(EmbeddedSettingViewM);
            // Making the new entry current runs SelectionChangedHandler, which wires its change
            // callbacks and calls CloseRenameVisible on it, so rename mode is switched on only
            // afterwards to keep it open.
            collectionView.MoveCurrentToLast();
            EmbeddedSettingViewM.TitleRenameVisible = true;
            // The event carries a snapshot of the selected entry only, not of the whole list.
            BrowserDataChangedEvent?.Invoke(this, WriteBrowserData());
        }

        public ICommand MoveUpCommand
        {
            get => new RelayCommand(a => MoveUp(), a => collectionView.CurrentPosition > 0);
        }

        /// <summary>
        /// For example, current position 2 moves that entry to index 1; at position 0 nothing moves
        /// and no event is raised.
        /// </summary>
        public void MoveUp()
        {
            if (collectionView.CurrentPosition <= 0) return;
            EmbeddedSettingViewMList.Move(collectionView.CurrentPosition, collectionView.CurrentPosition - 1);
            BrowserDataChangedEvent?.Invoke(this, WriteBrowserData());
        }

        public ICommand MoveDownCommand
        {
            get => new RelayCommand(a => MoveDown(), a => collectionView.CurrentPosition < EmbeddedSettingViewMList.Count - 1);
        }

        /// <summary>
        /// The upper bound is Count - 1, so with 3 entries a current position of 2 returns without
        /// moving.
        /// </summary>
        public void MoveDown()
        {
            if (collectionView.CurrentPosition >= EmbeddedSettingViewMList.Count - 1) return;
            EmbeddedSettingViewMList.Move(collectionView.CurrentPosition, collectionView.CurrentPosition + 1);
            BrowserDataChangedEvent?.Invoke(this, WriteBrowserData());
        }

        public ICommand DeleteCommand
        {
            get => new RelayCommand(a => Delete(), a => CanDelete());
        }

        /// <summary>
        /// Removing the current entry changes the view's current item, and SelectionChangedHandler
        /// pulls a position past either end back onto the list.
        /// </summary>
        public void Delete()
        {
            embeddedSettingViewList.Remove(collectionView.CurrentItem as EmbeddedSettingViewM);

            BrowserDataChangedEvent?.Invoke(this, WriteBrowserData());
        }

        public bool CanDelete()
        {
            return collectionView.CurrentItem is EmbeddedSettingViewM;
        }

        /// <summary>
        /// Returns an empty BrowserData when nothing is selected; otherwise a new object built from
        /// the selected entry's info, window and settings.
        /// </summary>
        public BrowserData WriteBrowserData()
        {
            if (EmbeddedSettingViewM == null) return new BrowserData();
            return new BrowserData()
            {
                BrowserInfo = EmbeddedSettingViewM.BrowserInfo,
                BrowserWindow = EmbeddedSettingViewM.EmbeddedSettingWindowViewM.BrowserWindow,
                BrowserSettings = EmbeddedSettingViewM.EmbeddedSettingBrowserViewM.BrowserSettings
            };
        }

        /// <summary>
        /// Rebuilt from EmbeddedSettingViewMList, so order changes made by MoveUp and MoveDown are
        /// kept.
        /// </summary>
        public List<BrowserData> WriteToBrowserDataList()
        {
            BrowserDataList.Clear();
            foreach (var item in EmbeddedSettingViewMList)
            {
                BrowserDataList.Add(new BrowserData()
                {
                    BrowserInfo = item.BrowserInfo,
                    BrowserWindow = item.EmbeddedSettingWindowViewM.BrowserWindow,
                    BrowserSettings = item.EmbeddedSettingBrowserViewM.BrowserSettings
                });
            }
            return BrowserDataList;
        }

        /// <summary>
        /// Comparison uses ToLower, so it ignores case: if "Home" exists, renaming another entry to
        /// "home" gives "home doubling", and the recursive call repeats the check, giving "home
        /// doubling doubling" if that name is taken too.
        /// </summary>
        private EmbeddedSettingViewM CloseRenameVisible(EmbeddedSettingViewM embeddedSetting)
        {
            if (embeddedSetting.TitleRenameVisible)
            {
                embeddedSetting.BrowserInfo.Name = ReplaceInvalidChars(embeddedSetting.BrowserInfo.Name);
                EmbeddedSettingViewM? doubling =
                    EmbeddedSettingViewMList.FirstOrDefault(
                        s => (s.BrowserInfo.Name.ToLower() == embeddedSetting.BrowserInfo.Name.ToLower()
                            && s != embeddedSetting));
                if (doubling != null)
                {
                    embeddedSetting.BrowserInfo.Name += " doubling";
                    CloseRenameVisible(embeddedSetting);
                }
                embeddedSetting.TitleRenameVisible = false;
            }
            return embeddedSetting;
        }

        /// <summary>
        /// Each invalid file-name character becomes a separator, so "a/b" turns into "a b".
        /// </summary>
        public string ReplaceInvalidChars(string filename)
        {
            return string.Join(" ", filename.Split(Path.GetInvalidFileNameChars()));
        }

        public void SelectionChangedHandler(object? a, EventArgs e)
        {
            if (collectionView.IsCurrentAfterLast) collectionView.MoveCurrentToLast();
            if (collectionView.IsCurrentBeforeFirst) collectionView.MoveCurrentToFirst();
            // Must run before the new item is taken so the rename being closed is the one on the
            // previous entry.
            if (EmbeddedSettingViewM != null) EmbeddedSettingViewM = CloseRenameVisible(EmbeddedSettingViewM);
            EmbeddedSettingViewM = collectionView.CurrentItem as EmbeddedSettingViewM;
            // Listeners are notified even when the selection is null, before the early return.
            SwitchEmbeddedSettingsViewMEvent?.Invoke(this, EmbeddedSettingViewM);

            if (EmbeddedSettingViewM == null) return;

            // Assigning replaces any earlier callback, and each one reports the whole selected
            // entry through BrowserDataChangedEvent.
            EmbeddedSettingViewM.WindowPropertyChangedAction = (a, b) => BrowserDataChangedEvent?.Invoke(this, WriteBrowserData());
            EmbeddedSettingViewM.SettingsPropertyChangedAction = (a, b) => BrowserDataChangedEvent?.Invoke(this, WriteBrowserData());
            EmbeddedSettingViewM.BrowserInfoChangeAction = (a, b) => BrowserDataChangedEvent?.Invoke(this, WriteBrowserData());
        }
    }
}
