/*
 * Declares an accessor that runs an action against a service of type T, and a holder for the
 * legacy editor's name. The marker interfaces give each dialog kind, and the message box, its own
 * accessor type, so a class can ask for one of them without accepting the other IDialogService
 * accessors.
 */
using System;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.DataAccess {
    public interface IServiceAccessor<T> {
        void DoWithService(Action<T> action);
    }

    public class LegacyEditorSettings {
        readonly string name;
        public LegacyEditorSettings(string name) {
            this.name = name;
        }
        public string Name { get { return name; } }
    }
}

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public interface IExpressionEditorDialogAccessor : IServiceAccessor<IDialogService> { }
    public interface IExternalParameterEditorDialogAccessor : IServiceAccessor<IDialogService> { }
    public interface IJoinEditorDialogAccessor : IServiceAccessor<IDialogService> { }
    public interface IMessageBoxAccessor : IServiceAccessor<IMessageBoxService> { }
}
