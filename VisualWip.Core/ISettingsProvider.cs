/*
 * Saves and loads an Application's settings; two flags report whether each operation is available.
 */
namespace VisualWip.Core
{
	public interface ISettingsProvider
	{
		void Save(Application application);

		void Load(Application application);

		bool CanSave { get; }

		bool CanLoad { get; }
	}
}
