namespace VisualWip.PresentationModel
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;
    using Core;

    public class ColumnTypeToImageResourceConverter : IValueConverter
    {
        /// <summary>
        /// Converts a <see cref="ColumnType"/> to an image resource.
        /// </summary>
        /// <param name="value">A <see cref="ColumnType"/>.</param>
        /// <param name="culture">
        /// The culture to use in the converter.
        /// This is not used by the converter.
        /// </param>
        /// <returns>An image source.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only image targets are supported; binding this converter to any other property type
            // throws instead of returning a value of the wrong type.
            if (targetType != typeof(ImageSource))
            {
                throw new InvalidOperationException("Target type must be System.Windows.Media.ImageSource.");
            }

            var columnType = value as ColumnType;
            if (columnType != null)
            {
                // Resource keys follow the pattern ColumnType_{Name}, so a type named Text looks
                // up ColumnType_Text.
                var imageResources = System.Windows.Application.Current.TryFindResource(string.Format("ColumnType_{0}", columnType.Name)) as ImageSource;
                // A missing or non-image resource yields UnsetValue, so the binding falls back to
                // its default.
                return imageResources ?? DependencyProperty.UnsetValue;
            }

            return DependencyProperty.UnsetValue;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
