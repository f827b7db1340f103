/*
 * Builds OK and Cancel dialog commands and shows a modal dialog with them, reporting whether the
 * user chose OK. OK is the default button and Cancel is the cancel button. Each command runs its
 * optional action with the CancelEventArgs it is executed with.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class OkCancelCommandManager {
        public IList<UICommand> GenerateCommands(Action<CancelEventArgs> ok, Action<CancelEventArgs> cancel) {
            return new[] { CreateCommand(MessageResult.OK, "OK", ok), CreateCommand(MessageResult.Cancel, "Cancel", cancel) };
        }

        internal static bool ShowDialog(IServiceAccessor<IDialogService> dialogAccessor, string title, object viewModel, Action<CancelEventArgs> ok) {
            // Cancel gets no action, so only the caller's OK action can run.
            var commands = new OkCancelCommandManager().GenerateCommands(ok, null);
            UICommand result = null;
            dialogAccessor.DoWithService(dialog => result = dialog.ShowDialog(commands, title, viewModel));
            // Returns false when no dialog was shown (result is still null) or when a command
            // other than OK closed it.
            return result != null && Equals(result.Id, MessageResult.OK);
        }

        static UICommand CreateCommand(MessageResult id, string caption, Action<CancelEventArgs> action) {
            return new UICommand {
                Id = id,
                Caption = caption,
                IsDefault = id == MessageResult.OK,
                IsCancel = id == MessageResult.Cancel,
                Command = DelegateCommandFactory.Create<CancelEventArgs>(args => action.Do(x => x(args)))
            };
        }
    }
}
