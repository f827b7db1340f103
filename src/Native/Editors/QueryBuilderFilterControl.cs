/*
 * A templated WPF control with a single dependency property, EditValue, which holds a FiltersView
 * and defaults to null; its look comes from the theme style picked through the overridden default
 * style key.
 */
namespace DevExpress.Xpf.DataAccess.Native.Editors {
    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.Mvvm.UI.Native;

    public class QueryBuilderFilterControl : Control {
        public static readonly DependencyProperty EditValueProperty;

        static QueryBuilderFilterControl() {
            DependencyPropertyRegistrator<QueryBuilderFilterControl>.New()
                .Register(
                    d => d.EditValue, out EditValueProperty, null)
                .OverrideDefaultStyleKey();
        }

        public FiltersView EditValue {
            get { return (FiltersView)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
    }
}
