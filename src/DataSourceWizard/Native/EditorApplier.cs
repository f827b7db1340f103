/*
 * Defers an action on an editor until an editor is available: Connect stores the editor, and each
 * Apply runs the stored action on it, doing nothing while no editor is connected.
 */
using System;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.DataAccess.DataSourceWizard.Native {
    public interface IEditorApplier<T> {
        void Connect(T editor);
        void Apply();
    }

    public class EditorApplier<T> : IEditorApplier<T> where T : class {
        readonly Action<T> applyAction;
        T editor;

        public EditorApplier(Action<T> applyAction) {
            this.applyAction = applyAction;
        }

        public void Connect(T editor) {
            this.editor = editor;
        }

        public void Apply() {
            editor.Do(applyAction);
        }
    }
}
