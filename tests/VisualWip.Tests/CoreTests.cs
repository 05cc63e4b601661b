/*
 * Tests the round trip of a board through its settings file, the view-model factory's choice of
 * registration, and the rules that fill column slots and place columns. The file tests each start
 * in a new folder through TestBoard.InNewFolder and use a selector with a fixed file name, which
 * the third test shows is settings.xml. The slot tests read fixed work items through TestBoard's
 * connected provider: its doing query yields 10, 11 and 13, and its done query 12, 20 and 30.
 */
using System;
using System.IO;
using System.Linq;
using Unity;
using VisualWip.Core;
using VisualWip.Core.Columns;
using VisualWip.PresentationModel;
using VisualWip.PresentationModel.Group;
using VisualWip.PresentationModel.Text;
using VisualWip.TFS2010Providers;
using VisualWip.Util;
using Xunit;

namespace VisualWip.Tests
{
    public class PersistenceTests
    {
        [Fact]
        public void BoardComesBackFromTheSettingsFile()
        {
            // A new folder keeps another test's settings file from being loaded or counted.
            TestBoard.InNewFolder();
            var container = TestBoard.Container(new AnsweringSettingsWindow(true));
            var application = container.Resolve<Application>();
            application.AddWindow().WindowName = "Wall";
            application.AddColumn(new WorkItemSingleColumn(container.Resolve<IWorkItemProvider>())
            {
                Settings = new WorkItemSingleQuerySetting { ColumnName = "Queue", WorkItemSize = WorkItemSize.Small, WorkInProgressLimit = 3, Availibility = true, ColumnType = new ColumnType { Name = "Queue" }, FirstQuery = new WorkItemListQuery { QueryId = TestBoard.DoingQuery } }
            }, true);
            application.AddColumn(new WorkItemDoingColumn(container.Resolve<IWorkItemProvider>())
            {
                Settings = new WorkItemDoingColumnSetting { ColumnName = "Doing", WindowNumber = 1, Height = 7, WorkItemSize = WorkItemSize.Medium, FirstQuery = new WorkItemListQuery { QueryId = TestBoard.DoingQuery }, SecondQuery = new WorkItemHierarchicalQuery { QueryId = TestBoard.StoriesQuery } }
            }, true);
            application.AddColumn(new RichTextColumn { Settings = new RichTextColumnSettings { ColumnName = "Notes", Document = "<FlowDocument />" } }, true);
            application.AddColumn(new UriColumn { Settings = new WebBrowserSettings { ColumnName = "Site", Uri = new Uri("http://example.org/board") } }, true);

            // Persist and Load go through the same provider, so both use the one file in the test
            // folder.
            var persistanceProvider = new FilePersistanceProvider(container, new StaticSettingsFileNameSelector());
            persistanceProvider.Persist(application);
            var loaded = new Application();
            loaded.Init();
            persistanceProvider.Load(loaded);

            Assert.Equal(new[] { "Main window", "Wall" }, loaded.Windows.Select(window => window.WindowName));
            Assert.True(loaded.Windows[0].IsMainWindow);
            Assert.Equal(new[] { "Queue", "Doing", "Notes", "Site" }, loaded.Columns.Select(column => column.Settings.ColumnName));
            // Placement is worked out per window. Queue, Notes and Site share window 0 at 0, 4 and
            // 8, so Queue and Notes each take four cells, while Doing is alone on window 1 and
            // takes 0.
            Assert.Equal(new[] { 0, 0, 4, 8 }, loaded.Columns.Select(column => column.Settings.PositionX));
            Assert.Equal(new[] { 0, 1, 0, 0 }, loaded.Columns.Select(column => column.Settings.WindowNumber));
            var queue = Assert.IsType<WorkItemSingleColumn>(loaded.Columns[0]);
            Assert.Equal(WorkItemSize.Small, queue.Settings.WorkItemSize);
            Assert.Equal("Queue", queue.Settings.ColumnType.Name);
            Assert.Equal(3, queue.Settings.WorkInProgressLimit);
            Assert.True(queue.Settings.Availibility);
            // The query objects keep their concrete types, list and hierarchical, and their query
            // ids through the file.
            Assert.Equal(TestBoard.DoingQuery, Assert.IsType<WorkItemListQuery>(queue.Settings.FirstQuery).QueryId);
            var doing = (WorkItemDoingColumnSetting)Assert.IsType<WorkItemDoingColumn>(loaded.Columns[1]).Settings;
            Assert.Equal(7, doing.Height);
            Assert.Equal(TestBoard.StoriesQuery, Assert.IsType<WorkItemHierarchicalQuery>(doing.SecondQuery).QueryId);
            Assert.Equal("<FlowDocument />", Assert.IsType<RichTextColumn>(loaded.Columns[2]).Settings.Document);
            Assert.Equal(new Uri("http://example.org/board"), Assert.IsType<UriColumn>(loaded.Columns[3]).Settings.Uri);
        }

        [Fact]
        public void CancelledSelectionWritesNothing()
        {
            TestBoard.InNewFolder();
            var application = new Application();
            application.Init();

            // CancellingSelector answers both dialogs with a default result. Persist must then
            // write nothing, which the empty folder proves.
            new FilePersistanceProvider(new UnityContainer(), new CancellingSelector()).Persist(application);

            Assert.Empty(Directory.GetFiles("."));
        }

        [Fact]
        public void WholeNumbersOfEachSizeLoadAndOtherPropertyTypesAreRefused()
        {
            TestBoard.InNewFolder();
            // 5000000000 is above Int32's largest value of 2147483647, so only a 64-bit whole
            // number holds it. Load accepts it and still adds no column.
            File.WriteAllText("settings.xml", "<Application><Property><Name>Ticks</Name><Type>System.Int64</Type><Value>5000000000</Value></Property></Application>");
            var loaded = new Application();
            new FilePersistanceProvider(new UnityContainer(), new StaticSettingsFileNameSelector()).Load(loaded);
            Assert.Empty(loaded.Columns);

            // A Double is not a whole number, so Load refuses this property type with an
            // ArgumentException.
            File.WriteAllText("settings.xml", "<Application><Property><Name>Zoom</Name><Type>System.Double</Type><Value>1.5</Value></Property></Application>");

            Assert.Throws<ArgumentException>(() => new FilePersistanceProvider(new UnityContainer(), new StaticSettingsFileNameSelector()).Load(new Application()));
        }

        /// <summary>
        /// Replaces the file dialogs: a FileNameSelectorResult left at its defaults is what the
        /// provider treats as a cancelled dialog.
        /// </summary>
        private class CancellingSelector : IFileNameSelector
        {
            public FileNameSelectorResult OpenFileSelector()
            {
                return new FileNameSelectorResult();
            }

            public FileNameSelectorResult SaveFileSelector()
            {
                return new FileNameSelectorResult();
            }
        }
    }

    public class ViewModelFactoryTests
    {
        [Fact]
        public void FirstRegisteredMatchGetsTheModel()
        {
            var factory = new ViewModelFactory(TestBoard.Container(new AnsweringSettingsWindow(true)));
            factory.Register<GroupColumn, GroupColumnViewModel>();
            factory.Register<WorkInProgressGroupColumn, WorkInProgressGroupViewModel>();
            factory.Register<RichTextColumn, RichTextColumnViewModel>();
            var column = new RichTextColumn { Settings = new RichTextColumnSettings { Document = "<FlowDocument />" } };

            // The typed call hands back a view model over this same column, exposing the document
            // from its settings.
            var viewModel = factory.CreateViewModel<RichTextColumnViewModel>(column);

            Assert.Same(column, viewModel.Column);
            Assert.Equal("<FlowDocument />", viewModel.Document);
            // A WorkInProgressGroupColumn is matched by the GroupColumn registration made first.
            // It therefore gets a GroupColumnViewModel, not the WorkInProgressGroupViewModel
            // registered for it later.
            Assert.IsType<GroupColumnViewModel>(factory.CreateViewModel(new WorkInProgressGroupColumn { Settings = new WorkInProgressGroupSettings() }));
            // No registration matches UriColumn, so CreateViewModel throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => factory.CreateViewModel(new UriColumn()));
        }
    }

    public class SlotRuleTests
    {
        [Fact]
        public void SingleQueryColumnMarksTheLimitAndFillsAvailableSlots()
        {
            var provider = TestBoard.ConnectedProvider();
            var column = new WorkItemSingleColumn(provider) { Settings = new WorkItemSingleQuerySetting { WorkInProgressLimit = 5, Availibility = true, FirstQuery = new WorkItemListQuery { QueryId = TestBoard.DoingQuery } } };

            column.Refresh();

            // The doing query yields 10, 11 and 13. With Availibility on, 5 − 3 = 2 empty slots
            // follow, each holding a work item whose Id is null and marked as available.
            Assert.Equal(new[] { "10", "11", "13", null, null }, column.Slots.Select(slot => slot.WorkItem.Id));
            Assert.Equal(new[] { false, false, false, true, true }, column.Slots.Select(slot => slot.IsAvailableSlot));
            Assert.All(column.Slots, slot => Assert.True(slot.IsInWorkInProgressLimit));

            column.Settings.WorkInProgressLimit = 2;
            column.Refresh();

            // With three items over a limit of 2, no empty slot is added and only the first two
            // count inside the limit.
            Assert.Equal(new[] { true, true, false }, column.Slots.Select(slot => slot.IsInWorkInProgressLimit));
            column.Settings.WorkInProgressLimit = 0;
            column.Refresh();
            // A limit of 0 leaves every slot outside it rather than lifting the limit.
            Assert.Equal(new[] { false, false, false }, column.Slots.Select(slot => slot.IsInWorkInProgressLimit));
        }

        [Fact]
        public void DualQueryHalvesCountEachOtherAgainstTheLimit()
        {
            var provider = TestBoard.ConnectedProvider();
            // stage sets the same limit and queries on the settings object it is given and returns
            // that object, so it can be used inside the initializers.
            Func<WorkItemDualQueryColumnSettingBase, WorkItemDualQueryColumnSettingBase> stage = settings =>
            {
                settings.WorkInProgressLimit = 4;
                settings.FirstQuery = new WorkItemListQuery { QueryId = TestBoard.DoingQuery };
                settings.SecondQuery = new WorkItemListQuery { QueryId = TestBoard.DoneQuery };
                return settings;
            };
            var doing = new WorkItemDoingColumn(provider) { Settings = stage(new WorkItemDoingColumnSetting()) };
            var done = new WorkItemDoneColumn(provider) { Settings = stage(new WorkItemDoneColumnSetting()) };
            var doingDone = new WorkItemDoingDoneColumn(provider) { Settings = stage(new WorkItemDoingDoneColumnSetting()) };

            doing.Refresh();
            done.Refresh();
            doingDone.Refresh();

            Assert.Equal(new[] { "10", "11", "13" }, doing.Slots.Select(slot => slot.WorkItem.Id));
            // Each half counts the other against the shared limit. Doing has 4 − 3 done items = 1
            // slot inside it, and Done likewise has 4 − 3 doing items = 1.
            Assert.Equal(new[] { true, false, false }, doing.Slots.Select(slot => slot.IsInWorkInProgressLimit));
            Assert.Equal(new[] { "12", "20", "30" }, done.Slots.Select(slot => slot.WorkItem.Id));
            Assert.Equal(new[] { true, false, false }, done.Slots.Select(slot => slot.IsInWorkInProgressLimit));
            // The combined column lists the first query's items, then the second's. Exactly 4 of
            // the 6 count inside the limit, and since 6 already exceeds 4, no empty slot is added.
            Assert.Equal(new[] { "10", "11", "13", "12", "20", "30" }, doingDone.Slots.Select(slot => slot.WorkItem.Id));
            Assert.Equal(4, doingDone.Slots.Count(slot => slot.IsInWorkInProgressLimit));
            Assert.DoesNotContain(doingDone.Slots, slot => slot.IsAvailableSlot);
        }

        [Fact]
        public void AutoPositionTakesTheNextFreeCellsOnTheColumnsWindow()
        {
            var application = new Application();
            application.Init();
            application.AddWindow();
            // PositionY 5 is overwritten: auto placement puts this first column of window 0 at row
            // 0, column 0.
            application.AddColumn(new RichTextColumn { Settings = new RichTextColumnSettings { Width = 3, PositionY = 5 } }, true);
            application.AddColumn(new RichTextColumn { Settings = new RichTextColumnSettings { Width = 2 } }, true);
            application.AddColumn(new RichTextColumn { Settings = new RichTextColumnSettings { WindowNumber = 1 } }, true);
            application.AddColumn(new RichTextColumn { Settings = new RichTextColumnSettings { PositionX = 9, PositionY = 9 } }, false);

            // The second column starts at 3, right after the first column's three cells. The third
            // is alone on window 1, so it takes 0. The fourth passes false and keeps 9 and 9.
            Assert.Equal(new[] { 0, 3, 0, 9 }, application.Columns.Select(column => column.Settings.PositionX));
            Assert.Equal(new[] { 0, 0, 0, 9 }, application.Columns.Select(column => column.Settings.PositionY));
        }
    }
}
