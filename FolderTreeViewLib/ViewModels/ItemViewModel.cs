/*
 * Keeps an item's name and parent, fixed at construction, and its children, and raises
 * PropertyChanged for IsSelected and IsExpanded so a bound TreeView follows them. DDRootViewModel
 * and ViewModelModelConverter build trees by creating items with their parent and then adding them
 * through ChildAdd. SpaceItemViewModel and QuickAccessItemViewModel add size and path on top of
 * it.
 */
using FolderTreeViewLib.Interfaces;
using System.Collections.Generic;
using System.ComponentModel;

namespace FolderTreeViewLib.ViewModels
{
    /// <summary>
    /// An item of the tree with a name and children, such as the Quick access group.
    /// </summary>
    public class ItemViewModel : IItem
    {
        private readonly string _Name;
        private readonly IItem _Parent;
        private readonly List<IItem> _Children;
        private bool _IsSelected;
        private bool _IsExpanded;

        public ItemViewModel(string name, IItem parent)
        {
            this._Name = name;
            this._Parent = parent;
            this._Children = new List<IItem>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get
            {
                return this._Name;
            }
        }

        public IItem Parent
        {
            get
            {
                return this._Parent;
            }
        }

        public IEnumerable<IItem> Children
        {
            get
            {
                return this._Children;
            }
        }

        public bool IsSelected
        {
            get
            {
                return this._IsSelected;
            }
            set
            {
                // Equal values raise nothing, so SetSelectedItem can set IsExpanded on ancestors
                // that are already expanded without sending events.
                if (this._IsSelected != value)
                {
                    this._IsSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return this._IsExpanded;
            }
            set
            {
                if (this._IsExpanded != value)
                {
                    this._IsExpanded = value;
                    OnPropertyChanged(nameof(IsExpanded));
                }
            }
        }

        /// <summary>
        /// Adds an item below this one.
        /// </summary>
        internal void ChildAdd(IItem child)
        {
            // The child's Parent is not set here but in its own constructor, so callers pass the
            // same item to both, or SetSelectedItem's walk up through Parent would expand the
            // wrong items.
            this._Children.Add(child);
        }

        private void OnPropertyChanged(string propertyName)
        {
            // A local copy keeps a handler removed between the check and the call from leaving a
            // null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
