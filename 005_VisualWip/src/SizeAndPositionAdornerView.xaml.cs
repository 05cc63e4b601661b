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
            ReSizeAndMove(e, Direction.WestNorth);
        }

        private void swThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ReSizeAndMove(e, Direction.WestSouth);
        }

        private void neThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ReSizeAndMove(e, Direction.EastNorth);
        }

        private void seThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ReSizeAndMove(e, Direction.EastSouth);
        }

        private void moveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ReSizeAndMove(e, Direction.Move);
        }

        private void ReSizeAndMove(DragDeltaEventArgs e, Direction direction)
        {
            ColumnViewModelBase viewModelBase = DataContext as ColumnViewModelBase;

            if (viewModelBase != null)
            {
                int positionX = viewModelBase.PositionX;
                int positionY = viewModelBase.PositionY;
                int width = viewModelBase.Width;
                int height = viewModelBase.Height;

                if (direction == Direction.WestNorth || direction == Direction.WestSouth ||
                    direction == Direction.Move)
                {
                    positionX += (int) Math.Floor(e.HorizontalChange/50.0);
                }

                if (direction == Direction.WestNorth || direction == Direction.EastNorth ||
                    direction == Direction.Move)
                {
                    positionY += (int) Math.Floor(e.VerticalChange/50.0);
                }

                if (direction == Direction.WestNorth || direction == Direction.WestSouth)
                {
                    width -= (int) Math.Floor(e.HorizontalChange/50.0);
                }
                else if (direction == Direction.EastNorth || direction == Direction.EastSouth)
                {
                    width += (int) Math.Floor(e.HorizontalChange/50.0);
                }

                if (direction == Direction.WestNorth || direction == Direction.EastNorth)
                {
                    height -= (int) Math.Floor(e.VerticalChange/50.0);
                }
                else if (direction == Direction.WestSouth || direction == Direction.EastSouth)
                {
                    height += (int) Math.Floor(e.VerticalChange/50.0);
                }

                viewModelBase.PositionX = positionX;
                viewModelBase.PositionY = positionY;
                viewModelBase.Width = width;
                viewModelBase.Height = height;
            }
        }
    }
}
