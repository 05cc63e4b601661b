/*
 * Turns a string name into a bitmap loaded from an images folder beside the executing assembly. It
 * tries the jpg, jpeg, png, gif and bmp extensions in that order. The first file that exists is
 * used. If no file exists, or loading the found file throws, DependencyProperty.UnsetValue is
 * returned and the binding falls back.
 */
namespace VisualWip.PresentationModel
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public class NameToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(ImageSource))
            {
                throw new InvalidOperationException("Target type must be System.Windows.Media.ImageSource.");
            }

            var name = value as string;
            // The folder is resolved from this assembly's location, not from the working
            // directory.
            var executionDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var imageDirectory = Path.Combine(executionDirectory, "images");

            // Order decides ties: with both Logo.jpg and Logo.png present, Logo.jpg is returned.
            foreach (var extension in new[] { "jpg", "jpeg", "png", "gif", "bmp" })
            {
                var imageName = string.Format("{0}.{1}", name, extension);
                var imageFile = new FileInfo(Path.Combine(imageDirectory, imageName));
                if (imageFile.Exists)
                {
                    // A file that exists but fails to load ends the search, so later extensions
                    // are not tried.
                    try
                    {
                        var imageSource = new BitmapImage();
                        imageSource.BeginInit();
                        imageSource.UriSource = new System.Uri(imageFile.FullName);
                        imageSource.EndInit();
                        return imageSource;
                    }
                    catch
                    {
                        return DependencyProperty.UnsetValue;
                    }
                }
            }

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
