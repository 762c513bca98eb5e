using FolderTreeViewLib.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace FolderTreeViewLib.ViewModels
{
    /// <summary>
    /// Holds the tree's roots, the Quick access group and the computer, and the selected item.
    /// </summary>
    public class DDRootViewModel
    {
        private readonly ObservableCollection<IItem> _RootItems;
        private ItemViewModel _QuickAccess;
        private IComputerItemViewModel _Computer;
        private IItem _SelectedItem;

        public DDRootViewModel()
        {
            this._RootItems = new ObservableCollection<IItem>();
        }

        /// <summary>
        /// The Quick access group, then the computer when there is one.
        /// </summary>
        public ObservableCollection<IItem> RootItems
        {
            get
            {
                return this._RootItems;
            }
        }

        /// <summary>
        /// Replaces the roots: a Quick access group with an entry for userHomePath and each of
        /// quickAccessPaths, none resolved yet, then the computer when given. Returns the group,
        /// the item to select first.
        /// </summary>
        public Task<IItem> ResetRootItems(string userHomePath, IEnumerable<string> quickAccessPaths, IComputerItemViewModel computer)
        {
            var quickAccess = new ItemViewModel("Quick access", null);
            foreach (var path in new[] { userHomePath }.Concat(quickAccessPaths))
            {
                quickAccess.ChildAdd(new QuickAccessItemViewModel(path, quickAccess));
            }

            this._QuickAccess = quickAccess;
            this._Computer = computer;
            this._SelectedItem = null;

            this._RootItems.Clear();
            this._RootItems.Add(quickAccess);
            if (computer != null)
                this._RootItems.Add(computer);

            return Task.FromResult<IItem>(quickAccess);
        }

        /// <summary>
        /// Selects the item, deselects the one selected before, and expands each of its ancestors.
        /// </summary>
        public void SetSelectedItem(IItem item)
        {
            if (this._SelectedItem != null)
                this._SelectedItem.IsSelected = false;

            this._SelectedItem = item;
            item.IsSelected = true;

            for (var parent = item.Parent; parent != null; parent = parent.Parent)
            {
                parent.IsExpanded = true;
            }
        }

        /// <summary>
        /// Selects the computer's item at a path such as C:\Windows\WinSxS; a path that is not in
        /// the tree changes nothing.
        /// </summary>
        public Task FindAndSelectComputerItem(string path)
        {
            var item = FindComputerItem(path);
            if (item != null)
                SetSelectedItem(item);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Points each quick-access entry at the computer's item for its path, or null.
        /// </summary>
        public void UpdateQuickAccess()
        {
            foreach (QuickAccessItemViewModel entry in this._QuickAccess.Children)
            {
                entry.ShortCutThisItem = FindComputerItem(entry.Path);
            }
        }

        /// <summary>
        /// Walks from the computer to the drive, then down each folder of the path, comparing
        /// names ignoring case; null when the tree has no such item.
        /// </summary>
        private ISpaceItem FindComputerItem(string path)
        {
            ISpaceItem item = this._Computer;
            foreach (var name in path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (item == null)
                    return null;

                item = item.Children.Cast<ISpaceItem>().FirstOrDefault(child => string.Equals(child.Name, name, StringComparison.OrdinalIgnoreCase));
            }

            return item;
        }
    }
}
