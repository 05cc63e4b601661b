namespace VisualWip.TFS2010Providers
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;
    using Microsoft.TeamFoundation.WorkItemTracking.Client;

    /// <summary>
    /// Converts a query item to a image.
    /// </summary>
    public class QueryItemToImageSourceConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <param name="values">The array of values that the source bindings in the System.Windows.Data.MultiBinding produces. The value <see cref="T:System.Windows.DependencyProperty.UnsetValue"/> indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.If the method returns null, the valid null value is used. A return value of System.Windows.DependencyProperty.UnsetValue indicates that the converter did not produce a value, and that the binding will use the System.Windows.Data.BindingBase.FallbackValue if it is available, or else will use the default value.A return value of System.Windows.Data.Binding.DoNothing indicates that the binding does not transfer the value or use the System.Windows.Data.BindingBase.FallbackValue or the default value.</returns>
        /// <exception cref="System.InvalidOperationException">Target type must be System.Windows.Media.ImageSource.</exception>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only image targets are supported; any other binding target is a markup error and
            // fails loudly rather than silently.
            if (targetType != typeof(ImageSource))
            {
                throw new InvalidOperationException("Target type must be System.Windows.Media.ImageSource.");
            }

            // Any failure, such as too few bound values or an expanded state that is not a bool,
            // falls through to UnsetValue so the binding uses its fallback.
            try
            {
                QueryFolderViewModel folder = values[0] as QueryFolderViewModel;
                if (folder != null)
                {
                    // The two root folders are matched by their display name, so they keep their
                    // special icons only while those names are in English.
                    if (folder.Name == "My Queries")
                    {
                        // A missing resource yields UnsetValue rather than null, so the binding's
                        // fallback value applies.
                        return Application.Current.TryFindResource("Tfs2010WorkItemWorkProvider_MyQueries") as ImageSource ?? DependencyProperty.UnsetValue;
                    }

                    if (folder.Name == "Team Queries")
                    {
                        return Application.Current.TryFindResource("Tfs2010WorkItemWorkProvider_TeamQueries") as ImageSource ?? DependencyProperty.UnsetValue;
                    }

                    // The second bound value must be the item's expanded state; it is read only
                    // for ordinary folders.
                    var isExpanded = (bool)values[1];
                    if (isExpanded)
                    {
                        return Application.Current.TryFindResource("Tfs2010WorkItemWorkProvider_FolderExpanded") as ImageSource ?? DependencyProperty.UnsetValue;
                    }

                    return Application.Current.TryFindResource("Tfs2010WorkItemWorkProvider_FolderCollapsed") as ImageSource ?? DependencyProperty.UnsetValue;
                }

                var query = values[0] as QueryDefinitionViewModel;
                if (query != null)
                {
                    // The query kind is compared as the enum's name string; a kind matching none
                    // of the three gets no icon.
                    if (query.QueryType == QueryType.List.ToString())
                    {
                        return Application.Current.TryFindResource("Tfs2010WorkItemWorkProvider_QueryTypeFlatList") as ImageSource ?? DependencyProperty.UnsetValue;
                    }
                    else if (query.QueryType == QueryType.OneHop.ToString())
                    {
                        return Application.Current.TryFindResource("Tfs2010WorkItemWorkProvider_QueryTypeOneHop") as ImageSource ?? DependencyProperty.UnsetValue;
                    }
                    else if (query.QueryType == QueryType.Tree.ToString())
                    {
                        return Application.Current.TryFindResource("Tfs2010WorkItemWorkProvider_QueryTypeTree") as ImageSource ?? DependencyProperty.UnsetValue;
                    }
                }
            }
            catch
            {
                // Ignore exceptions.
            }

            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Converts a binding target value to the source binding values.
        /// </summary>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>An array of values that have been converted from the target value back to the source values.</returns>
        /// <exception cref="T:System.NotImplementedException">Not used and therefore not implemented.</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
