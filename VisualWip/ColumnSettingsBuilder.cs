/*
 * Lets the user configure and add a column: settings and a view model come from the Unity
 * container, a modal settings window edits them, and only when the dialog returns true is a column
 * resolved, given those settings and added.
 */
using Microsoft.Practices.Unity;
using VisualWip.Core;
using VisualWip.Core.Columns;
using VisualWip.PresentationModel;


namespace VisualWip
{
	public class ColumnSettingsBuilder : IColumnSettingsBuilder
	{
		private readonly Application          _application;
		private readonly IUnityContainer      _container;

		public ColumnSettingsBuilder( IUnityContainer container, Application application )
		{
			_container   = container;
			_application = application;
		}

		public void Build< TSettings, TColumnSettingsViewModel, TColumn >()
			where TSettings : Settings
			where TColumnSettingsViewModel : SettingsViewModelBase
			where TColumn : Column
		{
			var settings     = _container.Resolve< TSettings                      >();
			// The override hands this exact settings instance to the view model, so dialog edits
			// reach the column later.
			var viewModel    = _container.Resolve< TColumnSettingsViewModel       >( new DependencyOverride< TSettings >( settings ) );
			var settingsView = _container.Resolve< ISettingsWindow                >();
			settingsView.DataContext = viewModel;
			settingsView.ShowDialog();
			// A null or false dialog result adds nothing.
			if ( settingsView.DialogResult.HasValue && settingsView.DialogResult.Value )
			{
				var newColumn    = _container.Resolve< TColumn >();
				newColumn.Settings = settings;
				_application.AddColumn( newColumn, true );
			}
		}
	}
}
