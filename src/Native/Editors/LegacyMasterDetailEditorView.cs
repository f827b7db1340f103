/*
 * Master-detail editor control whose only addition is its own default style key.
 */
namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class LegacyMasterDetailEditorView : MasterDetailEditorViewBase {
        static LegacyMasterDetailEditorView() {
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<LegacyMasterDetailEditorView>.New().OverrideDefaultStyleKey();
        }
    }
}
