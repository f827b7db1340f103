/*
 * A WPF templated control that edits report parameters through an IParametersGridViewModel. It
 * exposes two commands that pass a grid row's IParameterViewModel to the view model together with
 * factory methods. Those factories build a property grid view or an expression editor view, and
 * each view reaches its dialog through a DataTemplate-backed service property. The control also
 * publishes itself through an inherited attached Editor property. After its template is applied,
 * it watches cell edits in the grid and raises the RenameParameter routed event when a Name cell
 * changes.
 */
namespace DevExpress.Xpf.DataAccess.Native.Editors {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DevExpress.Data.Controls.ExpressionEditor;
    using DevExpress.DataAccess.Native.ParametersGrid;
    using DevExpress.DataAccess.UI;
    using DevExpress.DataAccess.Wizard.Services;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI.Interactivity;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.ExpressionEditor;

    /// <summary>
    /// The template is expected to supply a GridControl under this name, but OnApplyTemplate also
    /// copes when it is absent.
    /// </summary>
    [TemplatePart(Name = PART_GridControl, Type = typeof(GridControl))]
    public class ParametersEditor2 : Control {
        private const string PART_GridControl = "PART_GridControl";
        public static readonly DependencyProperty ViewModelProperty;
        public static readonly DependencyProperty UseLegacyExpressionEditorProperty;
        public static readonly DependencyProperty EditorProperty;
        private static readonly DependencyPropertyKey EditorPropertyKey;
        public static readonly DependencyProperty ExternalParameterEditorDialogServiceTemplateProperty;
        /// <summary>
        /// Assigned by RegisterServiceTemplateProperty in the static constructor;
        /// DoWithExternalParameterEditorDialogService calls it with this editor and the action that
        /// uses the dialog service.
        /// </summary>
        private static readonly Action<ParametersEditor2, Action<IDialogService>> externalParameterEditorDialogServiceAccessor;
        public static readonly DependencyProperty ExpressionEditorDialogServiceTemplateProperty;
        private static readonly Action<ParametersEditor2, Action<IDialogService>> expressionEditorDialogServiceAccessor;
        public static readonly RoutedEvent RenameParameterEvent;
        readonly ICommand createExternalParameterCommand;
        readonly ICommand runExpressionEditorCommand;

        static ParametersEditor2() {
            // Direct routing means only handlers attached to this control receive the event; it
            // neither bubbles nor tunnels.
            RenameParameterEvent = EventManager.RegisterRoutedEvent("RenameParameter", RoutingStrategy.Direct, typeof(RenameParameterEventHandler), typeof(ParametersEditor2));
            // Editor is read-only and marked Inherits, so the value set in the constructor flows
            // down to elements of the template; overriding the default style key lets the theme
            // style supply that template.
            DependencyPropertyRegistrator<ParametersEditor2>.New()
                .Register(d => d.ViewModel, out ViewModelProperty, (IParametersGridViewModel)null)
                .Register(d => d.UseLegacyExpressionEditor, out UseLegacyExpressionEditorProperty, false)
                .RegisterAttachedReadOnly(d => GetEditor(d), out EditorPropertyKey, out EditorProperty, (ParametersEditor2)null, FrameworkPropertyMetadataOptions.Inherits)
                .RegisterServiceTemplateProperty(d => d.ExternalParameterEditorDialogServiceTemplate, out ExternalParameterEditorDialogServiceTemplateProperty, out externalParameterEditorDialogServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.ExpressionEditorDialogServiceTemplate, out ExpressionEditorDialogServiceTemplateProperty, out expressionEditorDialogServiceAccessor)
                .OverrideDefaultStyleKey();
        }

        public ParametersEditor2() {
            // Every element under this control can call GetEditor to reach this instance, for
            // example to bind to its commands.
            SetEditor(this, this);
            // Both commands take the grid row's IParameterViewModel as their parameter.
            createExternalParameterCommand = DelegateCommandFactory.Create<IParameterViewModel>(CreateExternalParameter);
            runExpressionEditorCommand = DelegateCommandFactory.Create<IParameterViewModel>(RunExpressionEditor);
        }
        public ICommand CreateExternalParameterCommand { get { return createExternalParameterCommand; } }
        public ICommand RunExpressionEditorCommand { get { return runExpressionEditorCommand; } }

        [System.ComponentModel.Category("Behavior")]
        public event RenameParameterEventHandler RenameParameter {
            add { AddHandler(RenameParameterEvent, value); }
            remove { RemoveHandler(RenameParameterEvent, value); }
        }

        public IParametersGridViewModel ViewModel {
            get { return (IParametersGridViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }
        public bool UseLegacyExpressionEditor {
            get { return (bool)GetValue(UseLegacyExpressionEditorProperty); }
            set { SetValue(UseLegacyExpressionEditorProperty, value); }
        }

        /// <summary>
        /// Returns null for elements that do not sit under a ParametersEditor2, since the
        /// registered default is null.
        /// </summary>
        public static ParametersEditor2 GetEditor(DependencyObject obj) {
            return (ParametersEditor2)obj.GetValue(EditorProperty);
        }

        /// <summary>
        /// Private because the property key is private; the constructor is the only caller.
        /// </summary>
        static void SetEditor(DependencyObject obj, ParametersEditor2 editor) {
            obj.SetValue(EditorPropertyKey, editor);
        }
        
        protected void DoWithExternalParameterEditorDialogService(Action<IDialogService> action) {
            externalParameterEditorDialogServiceAccessor(this, action);
        }
        public DataTemplate ExternalParameterEditorDialogServiceTemplate {
            get { return (DataTemplate)GetValue(ExternalParameterEditorDialogServiceTemplateProperty); }
            set { SetValue(ExternalParameterEditorDialogServiceTemplateProperty, value); }
        }
        
        protected void DoWithExpressionEditorDialogService(Action<IDialogService> action) {
            expressionEditorDialogServiceAccessor(this, action);
        }
        public DataTemplate ExpressionEditorDialogServiceTemplate {
            get { return (DataTemplate)GetValue(ExpressionEditorDialogServiceTemplateProperty); }
            set { SetValue(ExpressionEditorDialogServiceTemplateProperty, value); }
        }
        
        /// <summary>
        /// The view model calls this factory, not this control; the accessor routes dialog requests
        /// to the service built from ExternalParameterEditorDialogServiceTemplate.
        /// </summary>
        protected virtual IPropertyGridView CreatePropertyGridView() {
            return new PropertyGridView(
                new ExternalParameterEditorDialogAccessor(DoWithExternalParameterEditorDialogService),
                null,
                ViewModel.With(x => x.ParameterService));
        }
        /// <summary>
        /// UseLegacyExpressionEditor is read at the moment the view model invokes this factory, so
        /// a change to it affects later editor sessions.
        /// </summary>
        protected virtual IExpressionEditorView CreateExpressionEditorView(string expression) {
            return new ExpressionEditorView2(
                new ExpressionEditorDialogAccessor(DoWithExpressionEditorDialogService),
                null, 
                ViewModel.With(x => x.ParameterService),
                UseLegacyExpressionEditor
            );
        }
        /// <summary>
        /// The view model requests this context alongside CreateExpressionEditorView; subclasses
        /// can override it to supply a different context.
        /// </summary>
        protected virtual ExpressionEditorContext CreateExpressionEditorContext() {
            return ExpressionEditorContextHelper.GetContext(false, false, false, null);
        }

        /// <summary>
        /// ViewModel must be set before either command executes, because it is dereferenced
        /// directly.
        /// </summary>
        void CreateExternalParameter(IParameterViewModel record) {
            ViewModel.OnCreateExternalParameter(CreatePropertyGridView, record);
        }
        void RunExpressionEditor(IParameterViewModel record) {
            ViewModel.OnExpressionEdit(CreateExpressionEditorView, CreateExpressionEditorContext, record);
        }
        
        /// <summary>
        /// If the part is missing or its view is not a GridViewBase, no handler is attached and
        /// RenameParameter is never raised.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            GridControl gridControl = GetTemplateChild(PART_GridControl) as GridControl;
            if(gridControl == null)
                return;
            GridViewBase view = gridControl.View as GridViewBase;
            if(view == null)
                return;
            view.CellValueChanged += OnCellValueChanged;
        }

        void OnCellValueChanged(object sender, CellValueChangedEventArgs e) {
            var fieldName = e.Column.FieldName;
            // The field name comes from the lambda, so it follows IParameterViewModel.Name; edits
            // to any other column are ignored.
            if(fieldName != ExpressionHelper.GetPropertyName((IParameterViewModel x) => x.Name))
                return;
            // Renaming a row from "p1" to "p2" raises the event with old value "p1" and new value
            // "p2"; the casts assume the Name column holds strings.
            RaiseRenameParameter(new RenameParameterEventArgs(RenameParameterEvent, this, (string)e.OldValue, (string)e.Value));
        }
        /// <summary>
        /// Virtual so subclasses can inspect or replace the arguments before the event is routed.
        /// </summary>
        protected virtual void RaiseRenameParameter(RenameParameterEventArgs e) {
            RaiseEvent(e);
        }
    }
}
