using FolderTreeModelsLib.Models;
using FolderTreeViewLib.Interfaces;

namespace FolderTreeViewLib.ViewModels
{
    /// <summary>
    /// Turns a computer's model, as Storage.FromZipXml returns it, into the tree's items.
    /// </summary>
    public class ViewModelModelConverter
    {
        /// <summary>
        /// Builds the computer's item with its drives and their folders, to any depth.
        /// </summary>
        public IComputerItemViewModel ToViewModel(ComputerModel model)
        {
            var computer = new ComputerItemViewModel(model.Name);
            foreach (var drive in model.Drives)
            {
                computer.ChildAdd(ToViewModel(drive, computer));
            }

            return computer;
        }

        private SpaceItemViewModel ToViewModel(FolderModel model, IItem parent)
        {
            var folder = new SpaceItemViewModel(model.Name, model.Size, parent);
            foreach (var child in model.Folders)
            {
                folder.ChildAdd(ToViewModel(child, folder));
            }

            return folder;
        }
    }
}
