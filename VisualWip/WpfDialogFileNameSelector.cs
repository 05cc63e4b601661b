/*
 * Asks the user for a file name through the standard open and save dialogs, preset for an XML
 * settings file. Each method copies the three properties onto a new dialog, shows it modally and
 * wraps the outcome and chosen name in a FileNameSelectorResult.
 */
using Microsoft.Win32;
using VisualWip.Util;

namespace VisualWip
{
    public class WpfDialogFileNameSelector : IFileNameSelector
    {
        /// <summary>
        /// With these defaults a dialog opens with "settings" filled in and only .xml files listed.
        /// </summary>
        public WpfDialogFileNameSelector()
        {
            DefaultExtension = ".xml";
            DefaultFileName = "settings";
            // The filter string alternates a description and a pattern, separated by '|'.
            Filter = "Xml documents (.xml)|*.xml";
        }

        public string DefaultExtension { get; set; }
        public string Filter { get; set; }
        public string DefaultFileName { get; set; }

        public FileNameSelectorResult OpenFileSelector()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = DefaultFileName;
            openFileDialog.DefaultExt = DefaultExtension;
            openFileDialog.Filter = Filter;

            var result = openFileDialog.ShowDialog();
            // A cancelled dialog returns false, which still reaches this branch, so the result
            // carries false with whatever FileName the dialog holds.
            if (result.HasValue)
            {
                return new FileNameSelectorResult(result.Value, openFileDialog.FileName);
            }
            else
            {
                // Only a null dialog result gets the parameterless result.
                return new FileNameSelectorResult();
            }
        }

        /// <summary>
        /// Same steps as OpenFileSelector but with SaveFileDialog.
        /// </summary>
        public FileNameSelectorResult SaveFileSelector()
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = DefaultFileName;
            saveFileDialog.DefaultExt = DefaultExtension;
            saveFileDialog.Filter = Filter;

            var result = saveFileDialog.ShowDialog();
            if (result.HasValue)
            {
                return new FileNameSelectorResult(result.Value, saveFileDialog.FileName);
            }
            else
            {
                return new FileNameSelectorResult();
            }
        }
    }
}
