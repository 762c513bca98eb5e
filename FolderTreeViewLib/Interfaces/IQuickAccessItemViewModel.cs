namespace FolderTreeViewLib.Interfaces
{
    /// <summary>
    /// A quick-access entry for a path, named after the path's last folder.
    /// </summary>
    public interface IQuickAccessItemViewModel : IItem
    {
        /// <summary>
        /// The computer's item at the entry's path, or null while the tree has no such folder.
        /// </summary>
        ISpaceItem ShortCutThisItem { get; }
    }
}
