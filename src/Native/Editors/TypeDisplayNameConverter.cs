/*
 * A multi-binding converter that asks an IParametersGridViewModel for the display name of one
 * IParameterViewModel; ProvideValue returns this instance, so it can be written inline in XAML.
 */
namespace DevExpress.Xpf.DataAccess.Native.Editors {
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.DataAccess.UI;

    public class TypeDisplayNameConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Expects the view model at index 0 and the parameter at index 1; a null or unset
            // value, such as an unresolved binding, yields null instead of a cast failure.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;
            var viewModel = (IParametersGridViewModel)values[0];
            var source = (IParameterViewModel)values[1];
            return viewModel.GetDisplayName(source);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            // Conversion is one-way only.
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
