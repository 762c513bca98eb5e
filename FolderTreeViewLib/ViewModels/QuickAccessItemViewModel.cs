using FolderTreeViewLib.Interfaces;

namespace FolderTreeViewLib.ViewModels
{
    /// <summary>
    /// A quick-access entry for a path, named after the path's last folder.
    /// </summary>
    public class QuickAccessItemViewModel : ItemViewModel, IQuickAccessItemViewModel
    {
        private readonly string _Path;
        private ISpaceItem _ShortCutThisItem;

        public QuickAccessItemViewModel(string path, IItem parent)
            : base(LastFolderName(path), parent)
        {
            this._Path = path;
        }

        public string Path
        {
            get
            {
                return this._Path;
            }
        }

        public ISpaceItem ShortCutThisItem
        {
            get
            {
                return this._ShortCutThisItem;
            }
            internal set
            {
                this._ShortCutThisItem = value;
            }
        }

        /// <summary>
        /// The part after the last separator, so C:\Program Files gives Program Files.
        /// </summary>
        private static string LastFolderName(string path)
        {
            var trimmed = path.TrimEnd('\\', '/');
            return trimmed.Substring(trimmed.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        }
    }
}
