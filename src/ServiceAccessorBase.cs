/*
 * Base for service accessors: stores a delegate that supplies the service and passes each
 * requested action to it.
 */
using System;

namespace DevExpress.Xpf.DataAccess {
    abstract class ServiceAccessorBase<T> : IServiceAccessor<T> where T : class {
        Action<Action<T>> accessServiceAction;
        public ServiceAccessorBase(Action<Action<T>> accessServiceAction) {
            this.accessServiceAction = accessServiceAction;
        }
        /// <summary>
        /// The stored delegate decides when and whether the action runs with a service.
        /// </summary>
        public void DoWithService(Action<T> action) {
            accessServiceAction(action);
        }
    }
}
