/*
 * Raises property-change notifications using names read from lambdas such as () => Count, which
 * yields "Count", instead of string literals. The extension overload forwards to the params
 * version, which raises one event per expression in order.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

namespace VisualWip.Core.Utils
{
    public static class PropertyHelper
    {
        public static void OnPropertyChanged<T>(object sender, PropertyChangedEventHandler eventHandler, params Expression<Func<T>>[] property)
        {
            // With no subscribers, the expressions are never inspected and nothing is raised.
            if (eventHandler != null)
            {
                foreach (Expression<Func<T>> l in property)
                {
                    eventHandler(sender, new PropertyChangedEventArgs(PropertyName(l)));
                }
            }
        }

        public static void OnPropertyChanged<T>(this PropertyChangedEventHandler eventHandler, object sender, Expression<Func<T>> property)
        {
            OnPropertyChanged(sender, eventHandler, property);
        }

        public static string Name<T>(Expression<Func<T>> property)
        {
            return PropertyName(property);
        }

        public static string PropertyName<T>(Expression<Func<T>> property)
        {
            // Works only when the lambda body is a member access; a body like () => a + b fails
            // this cast with InvalidCastException.
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
