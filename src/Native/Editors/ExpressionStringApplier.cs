/*
 * Behavior that connects an ExpressionEditorControl to the applier bound in Applier when it is
 * attached, so a view model can later apply the editor.
 */
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.ExpressionEditor;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class ExpressionStringApplier : Behavior<ExpressionEditorControl> {
        public static readonly DependencyProperty ApplierProperty;

        static ExpressionStringApplier() {
            DependencyPropertyRegistrator<ExpressionStringApplier>.New()
                .Register(d => d.Applier, out ApplierProperty, null);
        }

        public IEditorApplier<ExpressionEditorControl> Applier {
            get { return (IEditorApplier<ExpressionEditorControl>)GetValue(ApplierProperty); }
            set { SetValue(ApplierProperty, value); }
        }

        /// <summary>
        /// Applier is read only here, so one assigned after attachment is never connected; with no
        /// applier nothing happens.
        /// </summary>
        protected override void OnAttached() {
            base.OnAttached();
            if(Applier == null) return;
            AssociatedObject.Do(x => { Applier.Connect(x); });
        }
    }
}
