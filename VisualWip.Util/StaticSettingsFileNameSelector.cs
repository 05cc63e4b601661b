/*
 * Answers both open and save requests with a selection already made of the fixed name
 * settings.xml, so nothing is ever asked of a user.
 */
namespace VisualWip.Util
{
    public class StaticSettingsFileNameSelector : IFileNameSelector
    {
        private const string DefaultFileName = "settings.xml";

        public FileNameSelectorResult OpenFileSelector()
        {
            return new FileNameSelectorResult(true, DefaultFileName);
        }

        public FileNameSelectorResult SaveFileSelector()
        {
            return new FileNameSelectorResult(true, DefaultFileName);
        }
    }
}
