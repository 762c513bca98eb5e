/*
 * Tests the tree view models. One test reads the sample export through Storage and the converter,
 * resets the roots, and checks selection, expansion and quick-access links. The other tests build
 * a small computer in memory and check TotalDirSize sums and path lookup.
 */
using FolderTreeModelsLib.Models;
using FolderTreeModelsLib.Xml;
using FolderTreeViewLib.Interfaces;
using FolderTreeViewLib.ViewModels;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SpaceNaviBitmapExTest.Tests
{
    public class DDRootViewModelTests
    {
        /// <summary>
        /// The child of item with the given name.
        /// </summary>
        private static ISpaceItem Child(IItem item, string name)
        {
            // Single fails the test when no child, or more than one, has the name, and it matches
            // case exactly, unlike FindComputerItem.
            return (ISpaceItem)item.Children.Single(child => child.Name == name);
        }

        /// <summary>
        /// C: with 10 bytes of its own, Data (5 bytes) holding Sub (2 bytes), and an empty Temp.
        /// </summary>
        private static IComputerItemViewModel SmallComputer()
        {
            var data = new FolderModel("Data", 5);
            data.Folders.Add(new FolderModel("Sub", 2));
            var drive = new FolderModel("C:", 10);
            drive.Folders.Add(data);
            drive.Folders.Add(new FolderModel("Temp", 0));
            var model = new ComputerModel("PC");
            model.Drives.Add(drive);

            return new ViewModelModelConverter().ToViewModel(model);
        }

        [Fact]
        public async Task StartJob_SelectsWinSxSAndResolvesQuickAccess()
        {
            var model = await Storage.FromZipXml(StorageTests.SampleZip, "DataExport.xml");
            var computer = new ViewModelModelConverter().ToViewModel(model);
            var root = new DDRootViewModel();

            // C:\Users\Nobody is not in the sample tree, so its entry stays null while the Adobe
            // entry resolves. The group is selected first so the later selection has to deselect
            // it.
            var group = await root.ResetRootItems(@"C:\Users\Nobody", new[] { @"C:\Users\SampleUser\AppData\Roaming\Adobe", @"C:\SymCache", @"C:\Program Files" }, computer);
            root.SetSelectedItem(group);
            await root.FindAndSelectComputerItem(@"C:\Windows\WinSxS");
            root.UpdateQuickAccess();

            Assert.Equal(new IItem[] { group, computer }, root.RootItems);
            var drive = Child(computer, "C:");
            var windows = Child(drive, "Windows");
            Assert.True(Child(windows, "WinSxS").IsSelected);
            // The walk up Parent expands WinSxS's ancestors up to the computer, whose parent is
            // null, and leaves the Quick access group alone.
            Assert.True(windows.IsExpanded && drive.IsExpanded && computer.IsExpanded);
            Assert.False(group.IsSelected);

            var entries = group.Children.Cast<IQuickAccessItemViewModel>().ToArray();
            Assert.Equal(new[] { "Nobody", "Adobe", "SymCache", "Program Files" }, entries.Select(entry => entry.Name));
            Assert.Null(entries[0].ShortCutThisItem);
            var adobe = Child(Child(Child(Child(Child(drive, "Users"), "SampleUser"), "AppData"), "Roaming"), "Adobe");
            Assert.Same(adobe, entries[1].ShortCutThisItem);
        }

        [Fact]
        public void TotalDirSize_AddsOwnFilesAndEachSubfolder()
        {
            var computer = SmallComputer();
            var drive = Child(computer, "C:");

            // Data is 5 + 2 = 7; C: is 10 + 7 + 0 = 17; PC adds its own 0, so it is also 17.
            Assert.Equal(7, Child(drive, "Data").TotalDirSize);
            Assert.Equal(17, drive.TotalDirSize);
            Assert.Equal(17, computer.TotalDirSize);
        }

        [Fact]
        public async Task FindAndSelectComputerItem_IgnoresCaseAndSkipsAPathNotInTheTree()
        {
            var computer = SmallComputer();
            var root = new DDRootViewModel();
            var group = await root.ResetRootItems("/home/user", new string[0], computer);
            root.SetSelectedItem(group);

            // Data has no child named Missing, so the lookup returns null: the group stays
            // selected and nothing is expanded.
            await root.FindAndSelectComputerItem(@"C:\Data\Missing");
            Assert.True(group.IsSelected);
            Assert.False(computer.IsExpanded);

            // Matches despite mixed case, because names are compared ordinally ignoring case.
            await root.FindAndSelectComputerItem(@"c:\DATA\sub");
            Assert.True(Child(Child(Child(computer, "C:"), "Data"), "Sub").IsSelected);
            Assert.False(group.IsSelected);
        }
    }
}
