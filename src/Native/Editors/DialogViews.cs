/*
 * Wraps the data-access editor interfaces in modal OK/Cancel dialogs shown through a
 * dialog-service accessor. Each Run builds the dialog's view model, shows it through
 * OkCancelCommandManager.ShowDialog with the given title, and returns the edited result only when
 * the dialog closes with OK. Cancel, or a dialog that is never shown, gives null.
 */
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.DataAccess.Native.ParametersGrid;
using DevExpress.DataAccess.Wizard.Services;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class ExpressionEditorView2 : IExpressionEditorView {
        readonly IExpressionEditorDialogAccessor dialogAccessor;
        readonly string title;
        readonly IParameterService parameterService;
        readonly bool useLegacyExpressionEditor;

        public ExpressionEditorView2(IExpressionEditorDialogAccessor dialogAccessor, string title, IParameterService parameterService, bool useLegacyExpressionEditor) {
            this.dialogAccessor = dialogAccessor;
            this.title = title;
            this.parameterService = parameterService;
            this.useLegacyExpressionEditor = useLegacyExpressionEditor;
        }

        public string Run(string expression, ExpressionEditorContext context) {
            var viewModel = ExpressionEditorViewModel.Create(expression, context, parameterService, useLegacyExpressionEditor);
            // The OK handler runs the view model's ExpressionEditorApplier while the dialog is
            // still open, so whatever it writes is in place before ExpressionString is read on the
            // next line.
            bool ok = OkCancelCommandManager.ShowDialog(dialogAccessor, title, viewModel, args => viewModel.ExpressionEditorApplier.Apply());
            // Null stands for cancel, so callers can tell it apart from an expression that was
            // cleared to an empty string.
            return ok ? viewModel.ExpressionString : null;
        }
    }

    public class PropertyGridView : IPropertyGridView {
        readonly IExternalParameterEditorDialogAccessor dialogAccessor;
        readonly string title;
        readonly IParameterService parameterService;

        public PropertyGridView(IExternalParameterEditorDialogAccessor dialogAccessor, string title, IParameterService parameterService) {
            this.dialogAccessor = dialogAccessor;
            this.title = title;
            this.parameterService = parameterService;
        }

        public object Run(string parameterName) {
            var parameter = parameterService.CreateParameter(parameterName);
            // The newly created parameter is itself the dialog's view model, so edits are made
            // directly on it and no OK action is needed. On Cancel that parameter is dropped and
            // null is returned.
            return OkCancelCommandManager.ShowDialog(dialogAccessor, title, parameter, null) ? parameter : null;
        }
    }
}
