/*
 * Lets the user choose a settings file through the standard WPF open and save dialogs, defaulting
 * to an XML file named settings.
 */
using System.Windows;
using Microsoft.Win32;
using VisualWip.Core;
using VisualWip.Util;

namespace VisualWip
{
    public class WpfDialogPathSelector : IPathSelector
    {
        /// <summary>
        /// Callers can change these defaults through the properties before showing a dialog; Filter
        /// uses the dialog's description|pattern form.
        /// </summary>
        public WpfDialogPathSelector()
        {
            DefaultExtension = ".xml";
            DefaultFileName = "settings";
            Filter = "Xml documents (.xml)|*.xml";
        }

        public string DefaultExtension { get; set; }

        public string Filter { get; set; }

        public string DefaultFileName { get; set; }

        public PathSelectorResult OpenSelector()
        {
            var dlg = new OpenFileDialog();
            dlg.FileName = DefaultFileName;
                // Default file name
            dlg.DefaultExt = DefaultExtension;
                // Default file extension
            dlg.Filter = Filter; // Filter files by extension

            // Show open file dialog box
            var result = dlg.ShowDialog();

            // ShowDialog returns true for OK and false for cancel, and the result carries that
            // flag with the dialog's file name; the parameterless result is used only when no
            // value comes back.
            if (result.HasValue)
                return new PathSelectorResult(result.Value, new SettingsPath {Path = dlg.FileName});
            return new PathSelectorResult();
        }

        public PathSelectorResult SaveSelector()
        {
            var dlg = new SaveFileDialog();
            dlg.FileName = DefaultFileName;
                // Default file name
            dlg.DefaultExt = DefaultExtension;
                // Default file extension
            dlg.Filter = Filter;

            // Show save file dialog box
            var result = dlg.ShowDialog();

            // Works as OpenSelector does, except that the chosen path may name a file that does
            // not yet exist.
            if (result.HasValue)
                return new PathSelectorResult(result.Value, new SettingsPath {Path = dlg.FileName});
            return new PathSelectorResult();
        }
    }
}
