/*
 * Gives join editor dialog code access to an IDialogService through the action-forwarding base
 * accessor.
 */
using System;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    class JoinEditorDialogAccessor : ServiceAccessorBase<IDialogService>, IJoinEditorDialogAccessor {
        public JoinEditorDialogAccessor(Action<Action<IDialogService>> accessServiceAction) : base(accessServiceAction) {}
    }
}
