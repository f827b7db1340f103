/*
 * Behavior that hands its attached JoinEditorControl to the bound JoinEditorView and passes null
 * to the view on detach.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class JoinEditorBehavior : Behavior<JoinEditorControl> {
        public static readonly DependencyProperty ViewProperty;

        static JoinEditorBehavior() {
            DependencyPropertyRegistrator<JoinEditorBehavior>.New()
                .Register(dp => dp.View, out ViewProperty, null);
        }

        public JoinEditorView View {
            get { return (JoinEditorView)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        /// <summary>
        /// View must be set before attaching, since it is dereferenced without a null check.
        /// </summary>
        protected override void OnAttached() {
            base.OnAttached();
            View.EnsureJoinEditorUI(AssociatedObject);
        }

        /// <summary>
        /// Passes null in place of the control, matching the attach call.
        /// </summary>
        protected override void OnDetaching() {
            base.OnDetaching();
            View.EnsureJoinEditorUI(null);
        }
    }
}
