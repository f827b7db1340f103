using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Mvvm;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Xpo.DB;
using Xunit;

public class DialogTests {
    class DialogService : IDialogService {
        readonly MessageResult choice;
        readonly Action<object> edit;
        public DialogService(MessageResult choice, Action<object> edit) {
            this.choice = choice;
            this.edit = edit;
        }
        public UICommand ShowDialog(IEnumerable<UICommand> dialogCommands, string title, object viewModel) {
            edit(viewModel);
            var command = dialogCommands.Single(x => Equals(x.Id, choice));
            var args = new CancelEventArgs();
            command.Command.Execute(args);
            return args.Cancel ? null : command;
        }
    }

    class ParameterService : IParameterService {
        public object CreateParameter(string name) {
            return "parameter " + name;
        }
    }

    static T Accessor<T>(IDialogService service) {
        var type = typeof(T).Assembly.GetType(typeof(T).FullName.Replace(".I", "."));
        return (T)Activator.CreateInstance(type, new Action<Action<IDialogService>>(action => action(service)));
    }

    [Fact]
    public void OkAndCancelCommandsRunTheirActions() {
        var seen = new List<Tuple<string, CancelEventArgs>>();
        var commands = new OkCancelCommandManager().GenerateCommands(e => seen.Add(Tuple.Create("ok", e)), e => seen.Add(Tuple.Create("cancel", e)));
        Assert.Equal(new object[] { MessageResult.OK, MessageResult.Cancel }, commands.Select(x => x.Id));
        var okArgs = new CancelEventArgs();
        var cancelArgs = new CancelEventArgs();
        commands[0].Command.Execute(okArgs);
        commands[1].Command.Execute(cancelArgs);
        Assert.Equal(new[] { Tuple.Create("ok", okArgs), Tuple.Create("cancel", cancelArgs) }, seen);
        new OkCancelCommandManager().GenerateCommands(null, null)[1].Command.Execute(new CancelEventArgs());
    }

    [Fact]
    public void JoinEditorViewModelTakesTheJoinFromItsView() {
        var view = new JoinEditorView(null, JoinType.LeftOuter, true, false);
        var viewModel = JoinEditorViewModel.Create(view);
        var item = new JoinEditorItem { LeftColumn = "CategoryID", RightColumn = "CategoryID" };
        viewModel.Initialize(new[] { item });
        Assert.Equal(JoinType.LeftOuter, viewModel.JoinType);
        Assert.True(viewModel.AllowAddItems);
        Assert.False(viewModel.AllowRemoveItems);
        Assert.Equal(new[] { item }, viewModel.ItemsSource);
    }

    [Fact]
    public void JoinEditorViewGivesBackTheEditedJoinOnOkOnly() {
        Action<object> edit = x => {
            var viewModel = (JoinEditorViewModel)x;
            viewModel.JoinType = JoinType.Inner;
            viewModel.ItemsSource.Add(new JoinEditorItem { LeftColumn = "A", RightColumn = "B" });
        };
        var item = new JoinEditorItem { LeftColumn = "CategoryID", RightColumn = "CategoryID" };
        var ok = new JoinEditorView(Accessor<IJoinEditorDialogAccessor>(new DialogService(MessageResult.OK, edit)), JoinType.LeftOuter, true, true).Run(new[] { item });
        Assert.Equal(JoinType.Inner, ok.JoinType);
        Assert.Equal(new[] { "CategoryID", "A" }, ok.ItemsSource.Select(x => x.LeftColumn));
        Assert.Null(new JoinEditorView(Accessor<IJoinEditorDialogAccessor>(new DialogService(MessageResult.Cancel, edit)), JoinType.LeftOuter, true, true).Run(new[] { item }));
    }

    [Fact]
    public void PropertyGridViewGivesBackTheCreatedParameterOnOkOnly() {
        object shown = null;
        var ok = new PropertyGridView(Accessor<IExternalParameterEditorDialogAccessor>(new DialogService(MessageResult.OK, x => shown = x)), null, new ParameterService());
        Assert.Equal("parameter p1", ok.Run("p1"));
        Assert.Equal("parameter p1", shown);
        var cancel = new PropertyGridView(Accessor<IExternalParameterEditorDialogAccessor>(new DialogService(MessageResult.Cancel, x => { })), null, new ParameterService());
        Assert.Null(cancel.Run("p1"));
    }
}
