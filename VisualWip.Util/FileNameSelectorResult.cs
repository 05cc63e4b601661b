/*
 * Carries the outcome of asking for a file name: whether a selection was made and the chosen name,
 * with the parameterless constructor meaning no selection and an empty name.
 */
namespace VisualWip.Util
{
    public class FileNameSelectorResult
    {
        private string _fileName;
        private bool _isSelectionMade;

        public FileNameSelectorResult()
        {
            _isSelectionMade = false;
            _fileName = string.Empty;
        }

        public FileNameSelectorResult(bool isSelectionMade, string fileName)
        {
            _isSelectionMade = isSelectionMade;
            _fileName = fileName;
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public bool IsSelectionMade
        {
            get { return _isSelectionMade; }
        }

    }
}
