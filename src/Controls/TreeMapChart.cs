using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;

using FolderTreeViewLib.Interfaces;
using System.Runtime.CompilerServices;

namespace SpaceNaviBitmapExTest.Controls
{
    /// <summary>
    /// Follow steps 1a or 1b and then 2 to use this custom control in a XAML file.
    ///
    /// Step 1a) Using this custom control in a XAML file that exists in the current project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:SpaceNaviBitmapExTest.Controls"
    ///
    ///
    /// Step 1b) Using this custom control in a XAML file that exists in a different project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:SpaceNaviBitmapExTest.Controls;assembly=SpaceNaviBitmapExTest"
    ///
    /// You will also need to add a project reference from the project where the XAML file lives
    /// to this project and Rebuild to avoid compilation errors:
    ///
    ///     Right click on the target project in the Solution Explorer and
    ///     "Add Reference"->"Projects"->[Browse to and select this project]
    ///
    ///
    /// Step 2)
    /// Go ahead and use your control in the XAML file.
    ///
    ///     <MyNamespace:TreeMapChart/>
    ///
    /// </summary>
    public class TreeMapChart : Control
    {
        private static readonly DependencyProperty DisplayItemProperty;
        WriteableBitmap writeableBmp = null;
        TreeMapNode _TreeMapRootNodes;
        Grid _viewPortContainer;
        Image _imagePresenter;

        public TreeMapChart()
        {
            this.Loaded += TreeMapChart_Loaded;
            // Starts with an empty zero-area root, so the node field is set before any DisplayItem
            // arrives.
            TreeMapNodesClear();
        }

        private void Init()
        {
            // The bitmap's pixel size is the viewport's actual size truncated to int and is fixed
            // at creation, so a new bitmap replaces the old one after every resize.
            writeableBmp = BitmapFactory.New((int)this._viewPortContainer.ActualWidth, (int)this._viewPortContainer.ActualHeight);
            this._imagePresenter.Source = this.writeableBmp;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must supply a Grid named PART_ViewPortContainer and an Image named
            // PART_ImageViewport; Init uses both.
            _viewPortContainer = GetTemplateChild("PART_ViewPortContainer") as Grid;
            _imagePresenter = GetTemplateChild("PART_ImageViewport") as Image;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            Init();
            TreeMapNodesUpdate(this.DisplayItem);
        }

        private void TreeMapChart_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= TreeMapChart_Loaded;

            Init();
            TreeMapNodesUpdate(this.DisplayItem);
        }

        static TreeMapChart()
        {
            DisplayItemProperty = DependencyProperty.Register(
                    "DisplayItem", typeof(ISpaceItem),
                    typeof(TreeMapChart),
                    new PropertyMetadata(null, OnDisplayItemPropertyChanged)
                    );
            // Makes WPF look up this control's template in the theme style keyed by TreeMapChart.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeMapChart), new FrameworkPropertyMetadata(typeof(TreeMapChart)));
        }

        public ISpaceItem DisplayItem
        {
            get { return (ISpaceItem)GetValue(DisplayItemProperty); }
            set { SetValue(DisplayItemProperty, value); }
        }
        /// <summary>
        /// Each new DisplayItem rebuilds the tiles from scratch; a null item only clears to the
        /// background color.
        /// </summary>
        private static void OnDisplayItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var spaceItem = e.NewValue as ISpaceItem;
                (d as TreeMapChart).TreeMapNodesUpdate(spaceItem);
            }
            catch { throw; };
        }

        /// <summary>
        /// Builds a one-level tree: the root area is the item's TotalDirSize, and each child's
        /// TotalDirSize becomes a child node.
        /// </summary>
        private void TreeMapNodesUpdate(ISpaceItem spaceItem)
        {
            TreeMapNodesClear();

            // Before Loaded there is no bitmap yet; Loaded draws the item once Init has made one.
            if (writeableBmp == null)
            {
                return;
            }

            Color controlBackgroundColor = Colors.Yellow;
            Color tileBackgroundColor = Colors.Orange;
            Color tileBorderColor = Colors.Brown;

            if (spaceItem == null)
            {
                ClearDraw(writeableBmp.Width, writeableBmp.Height, controlBackgroundColor, Padding);
                return;
            }

            _TreeMapRootNodes = new TreeMapNode(spaceItem.TotalDirSize);
            // Each child is cast to ISpaceItem, so the loop relies on every child implementing it.
            foreach (IItem child in spaceItem.Children)
            {
                var childSpaceItem = child as ISpaceItem;
                _TreeMapRootNodes.ChildrenAdd(new TreeMapNode(childSpaceItem.TotalDirSize));
            }
            // Sorts largest first; Split also drops zero areas and sorts again by itself.
            _TreeMapRootNodes.SortChildren();

            Draw(_TreeMapRootNodes, writeableBmp.Width, writeableBmp.Height, controlBackgroundColor, tileBackgroundColor, tileBorderColor, Padding);
        }

        private void Draw(TreeMapNode treeMapRootNodes, double actualWidth, double actualHeight, Color controlBackgroundColor, Color tileBackgroundColor, Color tileBorderColor, Thickness padding)
        {
            // When the padding leaves no room, nothing is cleared or drawn, and the bitmap keeps
            // its previous pixels.
            if (actualWidth - padding.Right - padding.Left < 0 ||
                actualHeight - padding.Bottom - padding.Top < 0)
            {
                return;
            }

            ClearDraw(actualWidth, actualHeight, controlBackgroundColor, padding);

            // The bitmap context keeps the pixels locked for the whole batch of drawing calls and
            // releases them when disposed.
            using (var context = writeableBmp.GetBitmapContext())
            {
                if (treeMapRootNodes == null)
                {
                    return;
                }

                // Split takes the padding off the whole bitmap's rectangle.
                var rootRectangle = new Rect(0, 0, actualWidth, actualHeight);

                var squaringAlgorithm = new SquaringAlgorithm();
                var subTree = squaringAlgorithm.Split(rootRectangle, treeMapRootNodes, padding);

                foreach (var item in subTree)
                {
                    var childRectangle = item.Item1;
                    // A tile no larger than 4x4 px gets only an outline, because a 1 px inset fill
                    // and border would leave nothing. A 3x3 tile at (10,10) is outlined from
                    // (10,10) to (13,13).
                    if (childRectangle.Width <= 4 && childRectangle.Height <= 4)
                    {
                        int x = (int)childRectangle.Left;
                        int y = (int)childRectangle.Top;
                        int x1 = (int)childRectangle.Width + x;
                        int y1 = (int)childRectangle.Height + y;

                        writeableBmp.DrawRectangle(x, y, x1, y1, tileBackgroundColor);
                        continue;
                    }

                    // Larger tiles are filled inset by 1 px on each side, leaving a visible gap
                    // between neighbours. A 20x10 tile at (0,0) is filled from (1,1) to (19,9).
                    int xi = (int)(childRectangle.Left + 1);
                    int yi = (int)(childRectangle.Top + 1);

                    int x1i = (int)(childRectangle.Width - 2) + xi;
                    int y1i = (int)(childRectangle.Height - 2) + yi;

                    writeableBmp.FillRectangle(xi, yi, x1i, y1i, tileBackgroundColor);

                    int lineThickness = 1;
                    // The border sits 1 px inside the fill and is drawn only when both sides
                    // exceed 5 px; for the 20x10 tile it runs from (2,2) to (18,8).
                    if (childRectangle.Width - lineThickness > 4 && childRectangle.Height - lineThickness > 4)
                    {
                        DrawRectangle(xi + lineThickness, yi + lineThickness, x1i - lineThickness, y1i - lineThickness, tileBorderColor, lineThickness);
                    }
                }
            }

        }

        /// <summary>
        /// Four anti-aliased lines close an outline between the corners (x,y) and (x1,y1).
        /// </summary>
        private void DrawRectangle(int x, int y, int x1, int y1, Color color, int lineThickness = 1)
        {
            writeableBmp.DrawLineAa(x, y, x1, y, color, lineThickness);  //Top
            writeableBmp.DrawLineAa(x, y, x, y1, color, lineThickness); //left
            writeableBmp.DrawLineAa(x, y1, x1, y1, color, lineThickness);  //Bottom

            writeableBmp.DrawLineAa(x1, y1, x1, y, color, lineThickness);
        }

        /// <summary>
        /// Fills the whole bitmap with the background color.
        /// </summary>
        private void ClearDraw(double actualWidth, double actualHeight, Color ControlBackgroundColor, Thickness padding)
        {
            using (var context = writeableBmp.GetBitmapContext())
            {
                //Clear with control background color
                writeableBmp.Clear(ControlBackgroundColor);
            }
        }

        private void TreeMapNodesClear()
        {
            // A zero-area root makes Split return no tiles.
            this._TreeMapRootNodes = new TreeMapNode(0);
        }

        /// <summary>
        /// Returns the device-pixel scale per axis, rounded: 1 at 96 DPI, and a 1.5 scale rounds to
        /// 2. This needs the main window to be attached to a presentation source.
        /// </summary>
        private Tuple<int, int> GetDPI()
        {
            //need this to calculate DPI for correct display
            var m = PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice;
            int DPI_X = (int)Math.Round(m.M11);
            int DPI_Y = (int)Math.Round(m.M22);

            return new Tuple<int, int>(DPI_X, DPI_Y);
        }


    }
}
