/*
 * Routed event arguments that carry a parameter's old and new names, together with the matching
 * handler delegate. Both names are set at construction and are read-only afterwards.
 */
using System.Windows;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public delegate void RenameParameterEventHandler(object sender, RenameParameterEventArgs e);

    public class RenameParameterEventArgs : RoutedEventArgs {
        readonly string oldName;
        readonly string newName;

        public RenameParameterEventArgs(RoutedEvent routedEvent, object source, string oldName, string newName) : base(routedEvent, source) {
            this.oldName = oldName;
            this.newName = newName;
        }

        public string OldName { get { return oldName; } }
        public string NewName { get { return newName; } }
    }
}
