using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.DataAccess.Native.Sql.MasterDetail;
using DevExpress.DataAccess.Sql;
using DevExpress.Mvvm;
using DevExpress.Xpf.DataAccess;
using DevExpress.Xpf.DataAccess.Native.Editors;
using Xunit;

public class MasterDetailTests {
    class MessageBox : IMessageBoxAccessor, IMessageBoxService {
        public readonly List<string> Shown = new List<string>();
        public void DoWithService(Action<IMessageBoxService> action) {
            action(this);
        }
        public MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon) {
            Shown.Add(caption + ": " + messageBoxText);
            return MessageResult.OK;
        }
    }

    static MasterDetailModel CreateModel() {
        var model = new MasterDetailModel();
        model.Queries.Add("Categories", new MasterDetailQueryInfo("CategoryID", "CategoryName"));
        model.Queries.Add("Products", new MasterDetailQueryInfo("ProductID", "CategoryID"));
        return model;
    }

    static IMasterDetailEditorViewModel CreateViewModel(MasterDetailModel model, MessageBox messageBox) {
        var viewModel = MasterDetailViewModel.Create(messageBox, new LegacyEditorSettings("Northwind"));
        viewModel.Initialize(new MasterDetailPresenter(model, new MasterDetailRunnerContext(), _ => { throw new NotSupportedException(); }));
        return viewModel;
    }

    [Fact]
    public void ApplyWritesTheAddedConditionIntoTheModel() {
        var model = CreateModel();
        var messageBox = new MessageBox();
        var viewModel = CreateViewModel(model, messageBox);
        var view = (MasterDetailViewModel)viewModel;
        view.Presenter.AddCondition("Categories", "CategoryID", "Products", "CategoryID", viewModel.ShowWarning);
        Assert.Empty(model.Relations);
        var args = new CancelEventArgs();
        viewModel.Apply(args);
        Assert.False(args.Cancel);
        var relation = Assert.Single(model.Relations);
        Assert.Equal(new[] { "CategoriesProducts", "Categories", "Products" }, new[] { relation.Name, relation.MasterQueryName, relation.DetailQueryName });
        var column = Assert.Single(relation.KeyColumns);
        Assert.Equal(new[] { "CategoryID", "CategoryID" }, new[] { column.ParentKeyColumn, column.NestedKeyColumn });
        Assert.Empty(messageBox.Shown);
    }

    [Fact]
    public void ApplyWarnsAndCancelsOnAnInvalidRelation() {
        var model = CreateModel();
        var stale = new MasterDetailInfo("Stale", "Categories", "Products", new[] { new RelationColumnInfo("CategoryID", "Missing") });
        model.Relations.Add(stale);
        var messageBox = new MessageBox();
        var viewModel = CreateViewModel(model, messageBox);
        ((MasterDetailViewModel)viewModel).Presenter.AddCondition("Categories", "CategoryID", "Products", "CategoryID", viewModel.ShowWarning);
        var args = new CancelEventArgs();
        viewModel.Apply(args);
        Assert.True(args.Cancel);
        Assert.StartsWith("Northwind: ", Assert.Single(messageBox.Shown));
        Assert.Same(stale, Assert.Single(model.Relations));
    }

    [Fact]
    public void ConditionsAreEqualOnAllFourNamesAndConnectorsOnTheRelationToo() {
        var condition = new ConditionInfo("M", "MC", "D", "DC");
        Assert.Equal(condition, new ConditionInfo("M", "MC", "D", "DC"));
        Assert.Equal(condition.GetHashCode(), new ConditionInfo("M", "MC", "D", "DC").GetHashCode());
        Assert.NotEqual(condition, new ConditionInfo("M", "MC", "D", "X"));
        Assert.NotEqual(condition, new ConditionInfo("X", "MC", "D", "DC"));
        var connector = new ConnectorInfo("R", "M", "MC", "D", "DC");
        Assert.Equal(connector, new ConnectorInfo("R", "M", "MC", "D", "DC"));
        Assert.Equal(connector.GetHashCode(), new ConnectorInfo("R", "M", "MC", "D", "DC").GetHashCode());
        Assert.NotEqual(connector, new ConnectorInfo("R2", "M", "MC", "D", "DC"));
        Assert.NotEqual(connector, new ConnectorInfo("R", "M", "MC", "D", "X"));
        Assert.False(connector.Equals(condition));
    }

    [Fact]
    public void SettingShadowedRaisesPropertyChanged() {
        var column = new MasterDetailColumn(new MasterDetailQuery("Products"), "CategoryID");
        var changed = new List<string>();
        column.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
        column.Shadowed = true;
        Assert.Equal(new[] { "Shadowed" }, changed);
    }
}
