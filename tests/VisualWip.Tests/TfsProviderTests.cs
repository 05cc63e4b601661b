using System;
using System.Collections.Generic;
using System.Linq;
using VisualWip.Core;
using VisualWip.Core.Columns;
using VisualWip.PresentationModel;
using VisualWip.PresentationModel.WorkItem;
using VisualWip.TFS2010Providers;
using Xunit;

namespace VisualWip.Tests
{
    public class TfsConnectionTests
    {
        [Fact]
        public void ConnectingFillsTheQueryContextOnce()
        {
            var provider = TestBoard.ConnectedProvider();
            provider.Connect();

            Assert.Equal(2, provider.QueryContext.Count);
            Assert.Equal("Board", provider.QueryContext["project"]);
            Assert.Equal(Environment.UserName, provider.QueryContext["me"]);
            Assert.Equal("Board", provider.TeamProject.Name);
        }

        [Fact]
        public void WithoutAServerTheProviderRefusesWork()
        {
            Environment.SetEnvironmentVariable("VISUALWIP_TFS_DATA", null);
            var provider = new TfsWorkItemWorkProvider();

            Assert.Throws<NoWorkItemProviderConnectionException>(() => provider.TeamProject);
            Assert.False(provider.IsConnected);
        }
    }

    public class TfsQueryTests
    {
        [Fact]
        public void ListQueryGivesItsItemsInOrderWithTheirFields()
        {
            var provider = TestBoard.ConnectedProvider();
            var query = new WorkItemListQuery { QueryId = TestBoard.DoneQuery };

            var work = provider.GetWork(query);

            Assert.Equal(new[] { "12", "20", "30" }, work.Select(workItem => workItem.Id));
            Assert.Equal(3, provider.GetWorkCount(query));
            var story = work[1];
            Assert.Equal("User Story", story.TypeName);
            Assert.Equal("Story B", story.Title);
            Assert.Equal("Second story", story.Description);
            Assert.Equal("Done", story.State);
            Assert.Equal("Tester", story.Fields["System.AssignedTo"]);
        }

        [Fact]
        public void TreeQueryGivesItsRootsWithTheirChildren()
        {
            var provider = TestBoard.ConnectedProvider();
            var query = new WorkItemHierarchicalQuery { QueryId = TestBoard.StoriesQuery };

            var roots = provider.GetWork(query);

            Assert.Equal(new[] { "10", "20" }, roots.Select(workItem => workItem.Id));
            Assert.Equal(new[] { "11", "13" }, roots[0].Children.Select(workItem => workItem.Id));
            Assert.Equal(new[] { "12" }, roots[0].Children[0].Children.Select(workItem => workItem.Id));
            Assert.Empty(roots[1].Children);
            Assert.Equal(2, provider.GetWorkCount(query));
        }

        [Fact]
        public void FailingQueryGivesOneErrorWorkItemAndNoCount()
        {
            var provider = TestBoard.ConnectedProvider();
            var query = new WorkItemListQuery { QueryId = TestBoard.BrokenQuery };

            Assert.IsType<ErrorWorkItem>(Assert.Single(provider.GetWork(query)));
            Assert.Equal(0, provider.GetWorkCount(query));
            Assert.IsType<ErrorWorkItem>(Assert.Single(provider.GetWork(new WorkItemHierarchicalQuery { QueryId = TestBoard.DoneQuery })));
        }

        [Fact]
        public void WorkItemsAreFoundByNumericIdAndCanBeOpened()
        {
            var provider = TestBoard.ConnectedProvider();

            Assert.IsType<NoWorkItem>(provider.GetWorkItem("abc"));
            var workItem = provider.GetWorkItem("20");
            Assert.Equal("Story B", workItem.Title);
            var behavior = Assert.IsType<OpenWorkItemBehavior>(Assert.Single(workItem.Behaviors));
            Assert.Same(workItem, behavior.WorkItem);
            Assert.NotNull(new WorkItemViewModel(workItem, new WorkItemSingleQuerySetting { WorkItemSize = WorkItemSize.Large }).OpenCommand);
        }
    }

    public class SeedingProviderTests
    {
        [Fact]
        public void SeedsTheTreeColumnBeforeTheListColumn()
        {
            var application = new Application();
            application.Init();

            new FirstTreeAndListQueryPersistanceProvider(TestBoard.ConnectedProvider()).Load(application);

            var settings = application.Columns.Cast<WorkItemSingleColumn>().Select(column => column.Settings).ToList();
            Assert.Equal(new[] { "Stories", "Doing" }, settings.Select(setting => setting.ColumnName));
            Assert.Equal(TestBoard.StoriesQuery, Assert.IsType<WorkItemHierarchicalQuery>(settings[0].FirstQuery).QueryId);
            Assert.Equal(TestBoard.DoingQuery, Assert.IsType<WorkItemListQuery>(settings[1].FirstQuery).QueryId);
            Assert.Equal(new[] { 0, 4 }, settings.Select(setting => setting.PositionX));
            Assert.All(settings, setting => Assert.Equal(2, setting.WorkInProgressLimit));
        }
    }

    public class TfsSettingsViewModelTests
    {
        private static QueryItemViewModel Find(QueryItemViewModel tree, string name)
        {
            return tree.Name == name ? tree : tree.Children.Select(child => Find(child, name)).FirstOrDefault(found => found != null);
        }

        [Fact]
        public void SingleQuerySettingsPreselectTheSavedQueryAndTakeAPick()
        {
            var application = new Application();
            application.Init();
            var setting = new WorkItemSingleQuerySetting { FirstQuery = new WorkItemListQuery { QueryId = TestBoard.DoneQuery } };

            var viewModel = new TfsWorkItemSingleQuerySettingsViewModel(application, setting, TestBoard.ConnectedProvider(), new StaticWorkItemSizeProvider(), new StaticColumnTypeProvider());

            Assert.Equal("Done", viewModel.SelectedQuery.Name);
            Assert.True(viewModel.SelectedQuery.IsSelected);
            Assert.Equal("Done", setting.ColumnName);
            Assert.Equal(WorkItemSize.Large, setting.WorkItemSize);
            Assert.Equal(new[] { "Queue", "Doing", "Done" }, viewModel.ColumnTypes.Select(type => type.Name));
            viewModel.ColumnType = viewModel.ColumnTypes[1];
            Assert.Equal("Doing", setting.ColumnType.Name);

            Find(viewModel.Queries, "Stories").IsSelected = true;
            Find(viewModel.Queries, "Done").IsSelected = false;

            Assert.Equal(TestBoard.StoriesQuery, Assert.IsType<WorkItemHierarchicalQuery>(setting.FirstQuery).QueryId);
            Assert.Equal("Stories", viewModel.SelectedQuery.Name);
            Assert.Equal("Done", setting.ColumnName);
        }

        [Fact]
        public void DualQuerySettingsTakeOneQueryFromEachTree()
        {
            var application = new Application();
            application.Init();
            var setting = new WorkItemDoingColumnSetting();

            var viewModel = new TfsWorkItemDoingSettingsViewModel(application, setting, TestBoard.ConnectedProvider(), new StaticWorkItemSizeProvider(), new StaticColumnTypeProvider());
            Find(viewModel.FirstQueries, "Doing").IsSelected = true;
            Find(viewModel.SecondQueries, "Done").IsSelected = true;

            Assert.Equal(TestBoard.DoingQuery, Assert.IsType<WorkItemListQuery>(setting.FirstQuery).QueryId);
            Assert.Equal(TestBoard.DoneQuery, Assert.IsType<WorkItemListQuery>(setting.SecondQuery).QueryId);
            Assert.Equal("Doing", setting.ColumnName);
            Assert.False(Find(viewModel.SecondQueries, "Doing").IsSelected);

            Find(viewModel.SecondQueries, "Stories").IsSelected = true;
            Find(viewModel.SecondQueries, "Done").IsSelected = false;
            Assert.Equal(TestBoard.StoriesQuery, Assert.IsType<WorkItemHierarchicalQuery>(setting.SecondQuery).QueryId);
        }
    }

    public class TfsProviderViewModelTests
    {
        [Fact]
        public void EachInteractionItemBuildsItsOwnColumnKind()
        {
            var builder = new RecordingColumnBuilder();
            var viewModel = new TfsWorkItemProviderViewModel(builder);
            viewModel.Init();
            viewModel.Init();

            foreach (ColumnInteractionViewModel item in viewModel.InteractionItems)
            {
                item.Command.Execute(null);
            }

            Assert.Equal(new[]
            {
                typeof(WorkItemSingleQuerySetting), typeof(WorkItemSingleColumn),
                typeof(WorkItemDoingColumnSetting), typeof(WorkItemDoingColumn),
                typeof(WorkItemDoneColumnSetting), typeof(WorkItemDoneColumn),
                typeof(WorkItemDoingDoneColumnSetting), typeof(WorkItemDoingDoneColumn),
                typeof(WorkInProgressGroupSettings), typeof(WorkInProgressGroupColumn)
            }, builder.Built);
        }

        private class RecordingColumnBuilder : IColumnBuilder
        {
            public readonly List<Type> Built = new List<Type>();

            public void Build<TSettings, TColumn>() where TSettings : Settings where TColumn : Column
            {
                Built.Add(typeof(TSettings));
                Built.Add(typeof(TColumn));
            }

            public ISettingsWindow OpenSettings(Settings settings)
            {
                throw new NotSupportedException();
            }

            public void AddColumn(Column column, bool autoSetPosition)
            {
                throw new NotSupportedException();
            }

            public TColumn BuildColumn<TColumn>(Settings settings) where TColumn : Column
            {
                throw new NotSupportedException();
            }

            public TSettings BuildSettings<TSettings>() where TSettings : Settings
            {
                throw new NotSupportedException();
            }
        }
    }
}
