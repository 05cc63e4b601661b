/*
 * Abstracts how a file name is chosen for opening and for saving.
 */
namespace VisualWip.Util
{
    public interface IFileNameSelector
    {
        FileNameSelectorResult OpenFileSelector();

        FileNameSelectorResult SaveFileSelector();
    }
}
