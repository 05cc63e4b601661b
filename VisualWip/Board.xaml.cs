/*
 * Builds a fixed grid of 50-unit square cells when the board's grid initializes, and puts a
 * size-and-position adorner over each item container that shows a column view model. The two
 * handlers are independent: the grid handler only sets up layout, and the adorner handler runs per
 * container as it loads.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VisualWip.PresentationModel;

namespace VisualWip
{
    /// <summary>
    /// Interaction logic for Board.xaml
    /// </summary>
    public partial class Board
    {
        /// <summary>
        /// Sets both the size of each row and column and how many there are, so 50 gives 50 rows
        /// and 50 columns of 50 units, 2500 units each way.
        /// </summary>
        internal const int CellSize = 50;

        public Board()
        {
            InitializeComponent();
        }

        private void GridInitialized(object sender, EventArgs e)
        {
            // A sender that is not a Grid is ignored and the grid is left without rows or columns.
            var grid = sender as Grid;
            if (grid != null)
            {
                for (var rowIndex = 0; rowIndex < CellSize; rowIndex++)
                {
                    var row = new RowDefinition { Name = string.Format(CultureInfo.CurrentCulture, "Row_{0}", rowIndex), Height = new GridLength(CellSize) };
                    grid.RowDefinitions.Add(row);
                }

                for (var columnIndex = 0; columnIndex < CellSize; columnIndex++)
                {
                    var column = new ColumnDefinition { Name = string.Format(CultureInfo.CurrentCulture, "Column_{0}", columnIndex), Width = new GridLength(CellSize) };
                    grid.ColumnDefinitions.Add(column);
                }
            }
        }

        /// <summary>
        /// Runs on each item container's Loaded event, which may fire again if the container is
        /// reloaded; a container that is already adorned is left as it is.
        /// </summary>
        private void AttachSizeAndPositionAdorner(object sender, RoutedEventArgs e)
        {
            var contentPresenter = sender as ContentPresenter;
            if (contentPresenter != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(contentPresenter);
                var columnViewModel = contentPresenter.Content as ColumnViewModelBase;

                // GetAdorners returns null when the element has no adorners yet, which is what
                // stops a second adorner; containers whose content is not a ColumnViewModelBase
                // are skipped.
                if (layer != null && columnViewModel != null && layer.GetAdorners(contentPresenter) == null)
                {
                    // The adorner view gets the container's own column view model as its
                    // DataContext, so its bindings point at the same column object.
                    var adornerView = new SizeAndPositionAdornerView{DataContext = columnViewModel};
                    layer.Add(new UiElementAdorner<SizeAndPositionAdornerView>(contentPresenter, adornerView));
                }
            }
        }
    }
}
