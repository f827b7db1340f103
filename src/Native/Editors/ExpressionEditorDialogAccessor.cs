/*
 * Gives expression editor dialog code access to an IDialogService through the action-forwarding
 * base accessor.
 */
using System;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    class ExpressionEditorDialogAccessor : ServiceAccessorBase<IDialogService>, IExpressionEditorDialogAccessor {
        public ExpressionEditorDialogAccessor(Action<Action<IDialogService>> accessServiceAction) : base(accessServiceAction) { }
    }
}
