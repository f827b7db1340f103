/*
 * Base control for master-detail editors that exposes a ViewModel dependency property and calls
 * OnViewModelChanged when it changes.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class MasterDetailEditorViewBase : Control {
        public static readonly DependencyProperty ViewModelProperty;

        static MasterDetailEditorViewBase() {
            DependencyPropertyRegistrator<MasterDetailEditorViewBase>.New()
                .Register(d => d.ViewModel, out ViewModelProperty, null, d => d.OnViewModelChanged());
        }

        public IMasterDetailEditorViewModel ViewModel {
            get { return (IMasterDetailEditorViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        /// <summary>
        /// Empty hook; subclasses override it to react to a new view model, which may be null.
        /// </summary>
        protected virtual void OnViewModelChanged() { }
    }
}
