/*
 * Gives external parameter editor dialog code access to an IDialogService through the
 * action-forwarding base accessor.
 */
using System;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    class ExternalParameterEditorDialogAccessor : ServiceAccessorBase<IDialogService>, IExternalParameterEditorDialogAccessor {
        public ExternalParameterEditorDialogAccessor(Action<Action<IDialogService>> accessServiceAction) : base(accessServiceAction) {}
    }
}
