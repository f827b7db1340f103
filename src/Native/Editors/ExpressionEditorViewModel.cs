/*
 * Holds the state of an expression editor dialog: the expression text being edited, the editor
 * context, the parameter service, the legacy-editor flag, and an applier bound to the editor
 * control.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.Xpf.ExpressionEditor;
using DevExpress.DataAccess.Wizard.Services;
using System.IO;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    [POCOViewModel]
    public class ExpressionEditorViewModel {
        /// <summary>
        /// Applying executes the connected control's SaveCommand with a null parameter.
        /// </summary>
        readonly IEditorApplier<ExpressionEditorControl> expressionEditorApplier = new EditorApplier<ExpressionEditorControl>(x => x.SaveCommand.Execute(null));

        /// <summary>
        /// Instances come from ViewModelSource so the virtual ExpressionString gets generated
        /// change notification; the protected constructor steers callers here.
        /// </summary>
        public static ExpressionEditorViewModel Create(string expressionString, ExpressionEditorContext expressionEditorContext, IParameterService parameterService, bool useLegacyExpressionEditor) {
            return ViewModelSource.Create(() => new ExpressionEditorViewModel(expressionString, expressionEditorContext, parameterService, useLegacyExpressionEditor));
        }
        protected ExpressionEditorViewModel(string expressionString, ExpressionEditorContext expressionEditorContext, IParameterService parameterService, bool useLegacyExpressionEditor) {
            ExpressionString = expressionString;
            this.expressionEditorContext = expressionEditorContext;
            this.parameterService = parameterService;
            this.useLegacyExpressionEditor = useLegacyExpressionEditor;
        }
        /// <summary>
        /// Virtual so the POCO-generated subclass raises property change notifications when it is
        /// set.
        /// </summary>
        public virtual string ExpressionString { get; set; }
        readonly ExpressionEditorContext expressionEditorContext;
        public ExpressionEditorContext ExpressionEditorContext { get { return expressionEditorContext; } }
        readonly IParameterService parameterService;
        public IParameterService ParameterService { get { return parameterService; } }
        readonly bool useLegacyExpressionEditor;
        public bool UseLegacyExpressionEditor { get { return useLegacyExpressionEditor; } }
        /// <summary>
        /// The same applier instance is returned on every read, so whatever connects a control
        /// through it and whatever applies it act on one object.
        /// </summary>
        public IEditorApplier<ExpressionEditorControl> ExpressionEditorApplier { get { return expressionEditorApplier; } }
    }
}
