/*
 * Adds resize and move handles for a column placed on a cell grid. Each thumb's DragDelta passes
 * its compass direction to ReSizeAndMove. That method converts the pixel drag into whole cells by
 * dividing by Board.CellSize and truncating toward zero, then writes the new position and size to
 * the column view model. West and north handles move the left or top edge, so the opposite edge
 * stays in place. East and south handles only change the size, and the move handle shifts the
 * position without resizing.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using VisualWip.PresentationModel;

namespace VisualWip
{
    /// <summary>
    /// Interaction logic for SizeAndPositionAdornerView.xaml
    /// </summary>
    public partial class SizeAndPositionAdornerView : UserControl
    {
        public SizeAndPositionAdornerView()
        {
            InitializeComponent();
        }

        private void nwThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ReSizeAndMove(e, Direction.NorthWest);
        }

        private void swThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ReSizeAndMove(e, Direction.SouthWest);
        }

        private void neThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ReSizeAndMove(e, Direction.NorthEast);
        }

        private void seThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ReSizeAndMove(e, Direction.SouthEast);
        }

        private void moveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ReSizeAndMove(e, Direction.MoveHandle);
        }

        private void ReSizeAndMove(DragDeltaEventArgs e, Direction direction)
        {
            // If the DataContext is not a ColumnViewModelBase, the drag has no effect.
            ColumnViewModelBase viewModelBase = DataContext as ColumnViewModelBase;

            if (viewModelBase != null)
            {
                int positionX = viewModelBase.PositionX;
                int positionY = viewModelBase.PositionY;
                int width = viewModelBase.Width;
                int height = viewModelBase.Height;

                if (direction == Direction.NorthWest || direction == Direction.SouthWest ||
                    direction == Direction.MoveHandle)
                {
                    // West handles and the move handle shift X. For example, with a cell size of
                    // 10, a drag of 25 px becomes 2 cells and a drag of −7 px becomes 0 cells,
                    // because truncation rounds toward zero.
                    positionX += (int) Math.Truncate(e.HorizontalChange/Board.CellSize);
                }

                if (direction == Direction.NorthWest || direction == Direction.NorthEast ||
                    direction == Direction.MoveHandle)
                {
                    positionY += (int) Math.Truncate(e.VerticalChange/Board.CellSize);
                }

                if (direction == Direction.NorthWest || direction == Direction.SouthWest)
                {
                    // West handles shrink the width by the same cell count they added to X, so the
                    // right edge stays fixed. With X 3, width 5 and a −20 px drag at cell size 10,
                    // X becomes 1 and width becomes 7.
                    width -= (int) Math.Truncate(e.HorizontalChange/Board.CellSize);
                }
                else if (direction == Direction.NorthEast || direction == Direction.SouthEast)
                {
                    // East handles leave X unchanged and grow the width by the drag.
                    width += (int) Math.Truncate(e.HorizontalChange/Board.CellSize);
                }

                if (direction == Direction.NorthWest || direction == Direction.NorthEast)
                {
                    // North handles reduce the height by the amount Y moved, which keeps the
                    // bottom edge fixed. The move handle changes neither width nor height.
                    height -= (int) Math.Truncate(e.VerticalChange/Board.CellSize);
                }
                else if (direction == Direction.SouthWest || direction == Direction.SouthEast)
                {
                    height += (int) Math.Truncate(e.VerticalChange/Board.CellSize);
                }

                // All four values are written back even when a value did not change.
                viewModelBase.PositionX = positionX;
                viewModelBase.PositionY = positionY;
                viewModelBase.Width = width;
                viewModelBase.Height = height;
            }
        }
    }
}
