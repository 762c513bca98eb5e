using FolderTreeViewLib.Interfaces;

namespace FolderTreeViewLib.ViewModels
{
    /// <summary>
    /// The computer at the tree's root, with no files of its own; its children are the drives.
    /// </summary>
    public class ComputerItemViewModel : SpaceItemViewModel, IComputerItemViewModel
    {
        public ComputerItemViewModel(string name)
            : base(name, 0, null)
        {
        }
    }
}
