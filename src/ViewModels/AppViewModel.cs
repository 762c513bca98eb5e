/*
 * Holds the main window's state: a folder tree root, a busy flag and the item chosen for drawing.
 * LoadSampleDataAsync reads a stored export from a zip, converts it to view models and passes it
 * to ResetTreeRootAsync. That method resets the tree with the home and quick-access paths and
 * selects items. IsProcessing is true for the whole load. AnaylzeCommand sets DrawItem from its
 * parameter.
 */
using FolderTreeViewLib.Interfaces;
using FolderTreeViewLib.ViewModels;
using SpaceNaviBitmapExTest.ViewModels.Base;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace SpaceNaviBitmapExTest.ViewModels
{
    public class AppViewModel : BaseViewModel
    {
        private readonly DDRootViewModel _TreeRoot;
        private bool _IsProcessing;
        private ISpaceItem _DrawItem;

        private RelayCommand<Object> _AnaylzeCommand;

        public AppViewModel()
        {
            this._DrawItem = null;
            this.IsProcessing = false;
            _TreeRoot = new DDRootViewModel();
        }

        public FolderTreeViewLib.ViewModels.DDRootViewModel TreeRoot
        {
            get
            {
                return _TreeRoot;
            }
        }
        public ISpaceItem DrawItem
        {
            get
            {
                return this._DrawItem;
            }
            set
            {
                // Setting the same item again raises no change notification, so bound views are
                // not redrawn.
                if (this._DrawItem != value)
                {
                    this._DrawItem = value;
                    NotifyPropertyChanged(() => DrawItem);
                }
            }
        }

        public bool IsProcessing
        {
            get
            {
                return this._IsProcessing;
            }
            protected set
            {
                if (this._IsProcessing != value)
                {
                    this._IsProcessing = value;
                    NotifyPropertyChanged(() => IsProcessing);
                }
            }
        }

        public System.Windows.Input.ICommand AnaylzeCommand
        {
            get
            {
                if (_AnaylzeCommand == null)
                {
                    _AnaylzeCommand = new RelayCommand<Object>(p =>
                    {
                        var item = (p as ISpaceItem);
                        // Quick-access entries are replaced by the item they point to through
                        // ShortCutThisItem.
                        if (p is IQuickAccessItemViewModel)
                            item = (p as IQuickAccessItemViewModel).ShortCutThisItem;

                        // A parameter of neither kind, or a shortcut with no target, leaves
                        // DrawItem unchanged.
                        if (item == null)
                            return;

                        DrawItem = item;
                    }
                    );
                }
                return _AnaylzeCommand;
            }
        }

        internal async Task LoadSampleDataAsync()
        {
            IsProcessing = true;
            // The finally block clears IsProcessing even when loading or conversion throws; the
            // exception still reaches the awaiting caller.
            try
            {
                var computerStorageModel = await FolderTreeModelsLib.Xml.Storage.FromZipXml(@".\Resources\DataExport_Small.zip", @"DataExport.xml");
                var computerViewModel = (new FolderTreeViewLib.ViewModels.ViewModelModelConverter()).ToViewModel(computerStorageModel);

                await ResetTreeRootAsync(computerViewModel);
                // Runs only after the tree root has been reset with the loaded computer.
                TreeRoot.UpdateQuickAccess();
            }
            finally
            {
                IsProcessing = false;
            }
        }

        async private Task ResetTreeRootAsync(IComputerItemViewModel computer = null)
        {
            var userHomePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string[] quickAccessPaths = new string[] { @"C:\Users\SampleUser\AppData\Roaming\Adobe",
                                                           @"C:\SymCache",
                                                           @"C:\Program Files"};

            var selectedInitialItem = await _TreeRoot.ResetRootItems(userHomePath, quickAccessPaths, computer);

            // Selects the item the reset returned, then awaits a search that selects the computer
            // item for a fixed path.
            _TreeRoot.SetSelectedItem(selectedInitialItem);

            await this._TreeRoot.FindAndSelectComputerItem(@"C:\Windows\WinSxS");
        }
    }
}
