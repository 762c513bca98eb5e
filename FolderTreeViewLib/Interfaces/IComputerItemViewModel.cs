namespace FolderTreeViewLib.Interfaces
{
    /// <summary>
    /// The computer at the root of the folder tree; its children are the drives.
    /// </summary>
    public interface IComputerItemViewModel : ISpaceItem
    {
    }
}
