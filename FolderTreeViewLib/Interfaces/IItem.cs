using System.Collections.Generic;
using System.ComponentModel;

namespace FolderTreeViewLib.Interfaces
{
    /// <summary>
    /// An item of the folder tree: a name to show, its children, and the selection and expansion
    /// state that a TreeView binds to.
    /// </summary>
    public interface IItem : INotifyPropertyChanged
    {
        string Name { get; }

        /// <summary>
        /// The item that holds this one, or null at the tree's roots.
        /// </summary>
        IItem Parent { get; }

        IEnumerable<IItem> Children { get; }

        bool IsSelected { get; set; }

        bool IsExpanded { get; set; }
    }
}
