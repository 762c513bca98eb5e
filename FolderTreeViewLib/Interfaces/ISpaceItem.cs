namespace FolderTreeViewLib.Interfaces
{
    /// <summary>
    /// The computer, a drive or a folder; its children are its subfolders.
    /// </summary>
    public interface ISpaceItem : IItem
    {
        /// <summary>
        /// The bytes of the item's own files plus the TotalDirSize of each of its subfolders.
        /// </summary>
        long TotalDirSize { get; }
    }
}
