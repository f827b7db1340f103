// Stand-in for DevExpress.Xpf.ExpressionEditor (DevExpress's WPF expression editor), not served by any
// registry: only the members that the DevExpress.Xpf.DataAccess library calls. The expression is
// edited as plain text; SaveCommand stores the edited text in Expression.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.ExpressionEditor {
    public class ExpressionEditorControl : TextBox {
        public static readonly DependencyProperty ExpressionProperty = DependencyProperty.Register("Expression", typeof(string), typeof(ExpressionEditorControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TextBox)d).Text = (string)e.NewValue));

        readonly ICommand saveCommand;
        public ExpressionEditorControl() {
            saveCommand = DelegateCommandFactory.Create<object>(x => Expression = Text);
        }
        public ICommand SaveCommand { get { return saveCommand; } }
        public string Expression {
            get { return (string)GetValue(ExpressionProperty); }
            set { SetValue(ExpressionProperty, value); }
        }
    }
}
