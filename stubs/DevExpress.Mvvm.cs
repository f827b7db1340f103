// Stand-in for DevExpress.Mvvm (DevExpress's MVVM framework), not served by any registry:
// only the members that the DevExpress.Xpf.DataAccess library calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.DataAnnotations {
    public class POCOViewModelAttribute : Attribute { }
}

namespace DevExpress.Mvvm.POCO {
    public static class ViewModelSource {
        /// <summary>
        /// This stub only compiles and runs the constructor lambda, so the object is the plain
        /// class. DevExpress's ViewModelSource instead creates a subclass generated at runtime,
        /// which adds property change notification, for example for virtual properties such as
        /// MasterDetailViewModel.Presenter.
        /// </summary>
        public static T Create<T>(Expression<Func<T>> constructorExpression) {
            return constructorExpression.Compile()();
        }
    }
}

namespace DevExpress.Mvvm {
    public enum MessageResult { OK, Cancel }
    public enum MessageButton { OK }
    public enum MessageIcon { Warning }

    public interface ICommand<T> : System.Windows.Input.ICommand { }

    public class UICommand {
        public object Id { get; set; }
        public object Caption { get; set; }
        public System.Windows.Input.ICommand Command { get; set; }
        public bool IsDefault { get; set; }
        public bool IsCancel { get; set; }
    }

    public interface IDialogService {
        UICommand ShowDialog(IEnumerable<UICommand> dialogCommands, string title, object viewModel);
    }

    public interface IMessageBoxService {
        MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon);
    }
}

namespace DevExpress.Mvvm.Native {
    public static class DelegateCommandFactory {
        public static ICommand<T> Create<T>(Action<T> executeMethod) {
            return new DelegateCommand<T>(executeMethod);
        }

        class DelegateCommand<T> : ICommand<T> {
            readonly Action<T> executeMethod;
            public DelegateCommand(Action<T> executeMethod) {
                this.executeMethod = executeMethod;
            }
            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) {
                return true;
            }
            public void Execute(object parameter) {
                executeMethod((T)parameter);
            }
        }
    }

    public static class ExpressionHelper {
        public static string GetPropertyName<TProperty>(Expression<Func<TProperty>> expression) {
            return GetMemberName(expression);
        }
        public static string GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> expression) {
            return GetMemberName(expression);
        }
        internal static string GetMemberName(LambdaExpression expression) {
            return ((MemberExpression)expression.Body).Member.Name;
        }
    }

    public static class ObjectExtensions {
        public static TResult With<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator) where TInput : class where TResult : class {
            return o == null ? null : evaluator(o);
        }
        public static void Do<TInput>(this TInput o, Action<TInput> action) where TInput : class {
            if(o != null)
                action(o);
        }
    }
}

namespace DevExpress.Mvvm.UI.Interactivity {
    public abstract class AttachableObjectBase : Freezable {
        public DependencyObject AssociatedObject { get; private set; }
        public void Attach(DependencyObject obj) {
            AssociatedObject = obj;
            OnAttached();
        }
        public void Detach() {
            OnDetaching();
            AssociatedObject = null;
        }
        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }
        protected override Freezable CreateInstanceCore() {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class Behavior<T> : AttachableObjectBase where T : DependencyObject {
        public new T AssociatedObject { get { return (T)base.AssociatedObject; } }
    }

    public static class Interaction {
        public static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(FrameworkElement element) {
            var behaviors = (BehaviorCollection)element.GetValue(BehaviorsProperty);
            if(behaviors == null) {
                behaviors = new BehaviorCollection(element);
                element.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }

    public class BehaviorCollection : FreezableCollection<AttachableObjectBase> {
        internal BehaviorCollection(FrameworkElement owner) {
            ((INotifyCollectionChanged)this).CollectionChanged += (s, e) => {
                foreach(AttachableObjectBase behavior in e.NewItems) {
                    owner.Loaded += (o, a) => behavior.Attach(owner);
                    owner.Unloaded += (o, a) => behavior.Detach();
                }
            };
        }
    }
}

namespace DevExpress.Mvvm.UI.Native {
    public class DependencyPropertyRegistrator<T> where T : DependencyObject {
        public static DependencyPropertyRegistrator<T> New() {
            return new DependencyPropertyRegistrator<T>();
        }

        public DependencyPropertyRegistrator<T> Register<TProperty>(Expression<Func<T, TProperty>> property, out DependencyProperty propertyField, TProperty defaultValue, Action<T> changedCallback = null) {
            propertyField = DependencyProperty.Register(ExpressionHelper.GetMemberName(property), typeof(TProperty), typeof(T), Metadata(defaultValue, changedCallback));
            return this;
        }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProperty>(Expression<Func<T, TProperty>> property, out DependencyPropertyKey propertyFieldKey, out DependencyProperty propertyField, TProperty defaultValue) {
            propertyFieldKey = DependencyProperty.RegisterReadOnly(ExpressionHelper.GetMemberName(property), typeof(TProperty), typeof(T), Metadata(defaultValue, null));
            propertyField = propertyFieldKey.DependencyProperty;
            return this;
        }
        public DependencyPropertyRegistrator<T> RegisterAttachedReadOnly<TProperty>(Expression<Func<DependencyObject, TProperty>> getMethod, out DependencyPropertyKey propertyFieldKey, out DependencyProperty propertyField, TProperty defaultValue, FrameworkPropertyMetadataOptions options) {
            var name = ((MethodCallExpression)getMethod.Body).Method.Name.Substring("Get".Length);
            propertyFieldKey = DependencyProperty.RegisterAttachedReadOnly(name, typeof(TProperty), typeof(T), new FrameworkPropertyMetadata(defaultValue, options));
            propertyField = propertyFieldKey.DependencyProperty;
            return this;
        }
        public DependencyPropertyRegistrator<T> RegisterServiceTemplateProperty<TService>(Expression<Func<T, DataTemplate>> property, out DependencyProperty propertyField, out Action<T, Action<TService>> serviceAccessor) where TService : class {
            var templateProperty = DependencyProperty.Register(ExpressionHelper.GetMemberName(property), typeof(DataTemplate), typeof(T));
            propertyField = templateProperty;
            serviceAccessor = (owner, action) => {
                var template = (DataTemplate)owner.GetValue(templateProperty);
                if(template == null)
                    return;
                var service = DevExpress.Xpf.Core.Native.TemplateHelper.LoadFromTemplate<AttachableObjectBase>(template);
                service.Attach(owner);
                action((TService)(object)service);
                service.Detach();
            };
            return this;
        }
        public DependencyPropertyRegistrator<T> OverrideDefaultStyleKey() {
            StyleKeyAccessor.Property.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(typeof(T)));
            return this;
        }
        public DependencyPropertyRegistrator<T> OverrideMetadata<TProperty>(DependencyProperty property, TProperty defaultValue, Action<T> changedCallback) {
            property.OverrideMetadata(typeof(T), Metadata(defaultValue, changedCallback));
            return this;
        }

        static FrameworkPropertyMetadata Metadata<TProperty>(TProperty defaultValue, Action<T> changedCallback) {
            return new FrameworkPropertyMetadata(defaultValue, changedCallback == null ? null : new PropertyChangedCallback((d, e) => changedCallback((T)d)));
        }

        class StyleKeyAccessor : FrameworkElement {
            public static DependencyProperty Property { get { return DefaultStyleKeyProperty; } }
        }
    }
}
