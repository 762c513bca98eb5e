using FolderTreeViewLib.Interfaces;
using System.Linq;

namespace FolderTreeViewLib.ViewModels
{
    /// <summary>
    /// A drive or folder holding the bytes of its own files; its children are its subfolders.
    /// </summary>
    public class SpaceItemViewModel : ItemViewModel, ISpaceItem
    {
        private readonly long _Size;

        public SpaceItemViewModel(string name, long size, IItem parent)
            : base(name, parent)
        {
            this._Size = size;
        }

        public long TotalDirSize
        {
            get
            {
                return this._Size + this.Children.Sum(child => ((ISpaceItem)child).TotalDirSize);
            }
        }
    }
}
