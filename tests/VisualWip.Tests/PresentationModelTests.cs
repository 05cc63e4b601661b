using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Unity;
using VisualWip.Core;
using VisualWip.Core.Columns;
using VisualWip.PresentationModel;
using VisualWip.PresentationModel.Slots;
using VisualWip.PresentationModel.Text;
using VisualWip.PresentationModel.Uri;
using VisualWip.PresentationModel.WorkItem;
using VisualWip.TFS2010Providers;
using Xunit;

namespace VisualWip.Tests
{
    public class SettingsViewModelTests
    {
        [Fact]
        public void SettingsViewModelsWriteTheirSettings()
        {
            var application = new Application();
            application.Init();
            application.AddWindow();
            var textSettings = new RichTextColumnSettings { WindowNumber = 1 };
            var text = new RichTextColumnSettingsViewModel(application, textSettings);

            Assert.Equal(new[] { "Main window", "Window 1" }, text.Windows.Select(window => window.WindowName));
            Assert.Equal(1, text.SelectedWindow.Index);
            Assert.Equal(1, textSettings.WindowNumber);
            text.SelectedWindow = text.Windows[0];
            text.ColumnName = "Notes";
            text.Document = "<FlowDocument />";
            Assert.Equal(0, textSettings.WindowNumber);
            Assert.Equal("Notes", textSettings.ColumnName);
            Assert.Equal("<FlowDocument />", textSettings.Document);

            var uriSettings = new WebBrowserSettings { WindowNumber = 5 };
            var uri = new UriColumnSettingsViewModel(application, uriSettings);
            Assert.Equal(0, uriSettings.WindowNumber);
            Assert.Equal(string.Empty, uri.Uri);
            uri.Uri = "http://example.org/";
            uri.Uri = "  ";
            Assert.Equal(new Uri("http://example.org/"), uriSettings.Uri);
        }
    }

    public class WorkItemViewModelTests
    {
        private static readonly WorkItemSingleQuerySetting LargeSetting = new WorkItemSingleQuerySetting { WorkItemSize = WorkItemSize.Large };

        [Fact]
        public void HeadingJoinsIdAndTitleUnlessBothAreBlank()
        {
            Assert.Equal("42-Fix", new WorkItemViewModel(new WorkItem { Id = "42", Title = "Fix" }, LargeSetting).Heading);
            Assert.Equal("42-", new WorkItemViewModel(new WorkItem { Id = "42" }, LargeSetting).Heading);
            Assert.Equal(string.Empty, new WorkItemViewModel(new WorkItem { Id = " ", Title = "" }, LargeSetting).Heading);
            Assert.Equal(string.Empty, WorkItemViewModelFactory.Create(new Slot { WorkItem = new NoWorkItem { Id = "1" } }, LargeSetting).Heading);
        }

        [Fact]
        public void EachChildLevelIsOneSizeSmaller()
        {
            var root = new WorkItem();
            var level = root;
            for (var depth = 0; depth < 3; depth++)
            {
                var child = new WorkItem();
                level.Children.Add(child);
                level = child;
            }

            var viewModel = new WorkItemViewModel(root, LargeSetting);

            Assert.Equal("Large", viewModel.Size);
            Assert.Equal("Medium", viewModel.Children[0].Size);
            Assert.Equal("Small", viewModel.Children[0].Children[0].Size);
            Assert.Equal("Small", viewModel.Children[0].Children[0].Children[0].Size);
        }

        [Fact]
        public void OpenCommandComesOnlyFromAnOpenBehaviorWhoseProviderGivesCommands()
        {
            var workItem = new WorkItem { Id = "7" };
            workItem.Behaviors.Add(new OpenWorkItemBehavior { WorkItem = workItem, Provider = new object() });
            Assert.Null(new WorkItemViewModel(workItem, LargeSetting).OpenCommand);

            workItem.Behaviors.Add(new OpenWorkItemBehavior { WorkItem = workItem, Provider = new TfsWorkItemWorkProvider() });
            Assert.NotNull(new WorkItemViewModel(workItem, LargeSetting).OpenCommand);
        }
    }

    public class SlotViewModelTests
    {
        [Fact]
        public void OnlyTheLimitFlagIsForwarded()
        {
            var setting = new WorkItemSingleQuerySetting { WorkItemSize = WorkItemSize.Small };
            var viewModel = SlotViewModelFactory.Create(new Slot { WorkItem = new WorkItem() }, setting);
            var raised = new List<string>();
            viewModel.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            setting.ColumnName = "Renamed";
            setting.WorkInProgressLimit = 3;
            setting.WorkInProgressLimit = 4;

            Assert.Equal(new[] { "HasWorkInProgressLimit", "HasWorkInProgressLimit" }, raised);
            Assert.True(viewModel.HasWorkInProgressLimit);
        }
    }

    public class ColumnViewModelTests
    {
        [Fact]
        public void ColumnViewModelFollowsItsSettings()
        {
            var settings = new RichTextColumnSettings();
            var viewModel = new RichTextColumnViewModel(new Application(), new RichTextColumn { Settings = settings }, null);
            var raised = new List<string>();
            viewModel.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            settings.ColumnName = "Notes";
            settings.Document = "<FlowDocument />";
            viewModel.PositionX = 6;
            viewModel.Height = 3;

            Assert.Equal(new[] { "ColumnName", "Document", "PositionX", "Height" }, raised);
            Assert.Equal("<FlowDocument />", viewModel.Document);
            Assert.Equal(6, settings.PositionX);
            Assert.Equal(3, settings.Height);
        }

        [Fact]
        public void WorkItemColumnViewModelRebuildsItsSlotsOnRefresh()
        {
            var container = TestBoard.Container(new AnsweringSettingsWindow(true));
            var column = new WorkItemSingleColumn(container.Resolve<IWorkItemProvider>()) { Settings = new WorkItemSingleQuerySetting { WorkItemSize = WorkItemSize.Large, FirstQuery = new WorkItemListQuery { QueryId = TestBoard.DoneQuery } } };
            var viewModel = container.Resolve<IViewModelFactory>().CreateViewModel<WorkItemColumnViewModel>(column);
            Assert.Empty(viewModel.SlotViewModels);

            column.Refresh();

            Assert.Equal(new[] { "12-Task A1a", "20-Story B", "30-Bug C" }, viewModel.SlotViewModels.Select(slot => slot.WorkItem.Heading));
        }
    }

    public class WindowViewModelTests
    {
        [Fact]
        public void WindowViewModelHoldsOnlyItsWindowsColumns()
        {
            var container = TestBoard.Container(new AnsweringSettingsWindow(true));
            var application = container.Resolve<Application>();
            var second = application.AddWindow();
            var onMain = new RichTextColumn { Settings = new RichTextColumnSettings() };
            application.AddColumn(onMain, true);
            application.AddColumn(new UriColumn { Settings = new WebBrowserSettings { WindowNumber = 1 } }, true);

            var viewModel = new WindowViewModel(second, application, container.Resolve<IViewModelFactory>());
            Assert.IsType<UriColumnViewModel>(Assert.Single(viewModel.Columns));

            application.AddColumn(new RichTextColumn { Settings = new RichTextColumnSettings { WindowNumber = 1 } }, true);
            onMain.Settings.WindowNumber = 1;
            Assert.Equal(3, viewModel.Columns.Count);

            application.Clear();
            Assert.Empty(viewModel.Columns);
        }
    }

    public class MainWindowViewModelTests
    {
        [Fact]
        public void RibbonCommandsReachTheBoard()
        {
            TestBoard.InNewFolder();
            var container = TestBoard.Container(new AnsweringSettingsWindow(true));
            var application = container.Resolve<Application>();
            var viewModel = container.Resolve<MainWindowViewModel>();

            viewModel.AddRichTextColumnCommand.Execute(null);
            viewModel.AddUriColumnCommand.Execute(null);
            Assert.Equal(new[] { typeof(RichTextColumnViewModel), typeof(UriColumnViewModel) }, viewModel.Columns.Select(shown => shown.GetType()));

            viewModel.AddWindowCommand.Execute(null);
            Assert.Equal(2, application.Windows.Count);

            viewModel.SaveCommand.Execute(null);
            Assert.True(File.Exists("settings.xml"));
            viewModel.ClearCommand.Execute(null);
            Assert.Empty(viewModel.Columns);
            viewModel.OpenCommand.Execute(null);
            Assert.Equal(2, viewModel.Columns.Count);

            var column = new WorkItemSingleColumn(container.Resolve<IWorkItemProvider>()) { Settings = new WorkItemSingleQuerySetting { FirstQuery = new WorkItemListQuery { QueryId = TestBoard.DoneQuery } } };
            application.AddColumn(column, true);
            viewModel.RefreshCommand.Execute(null);
            Assert.Equal(3, column.Slots.Count);

            viewModel.DesignMode = true;
            Assert.True(viewModel.DesignMode);
            Assert.Equal("TFS 2010", viewModel.WorkItemProvider.HeaderName);
        }
    }
}
