/*
 * Implements INotifyPropertyChanged for the models. Subscribers attach through an explicit event
 * backed by a private field. Changes are announced by property name, either as a string or as a
 * lambda such as () => Name, which is checked and reduced to its member name. SetProperty combines
 * an equality check, the assignment and the notice.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class NotificationModel : INotifyPropertyChanged
    {
        private event PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Takes a local copy of the delegate, so a handler removed between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler eventHandler = _propertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // The name is extracted before the subscriber check, so a malformed expression throws
            // even when nobody listens.
            string propertyName = ExtractPropertyName(propertyExpression);

            if (_propertyChanged != null)
                RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Stores the value in the field and raises the notification when it differs.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, Expression<Func<T>> propertyExpression)
        {
            // Uses the default equality for T, so for strings equal text counts as no change and
            // no notice is raised.
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            RaisePropertyChanged(propertyExpression);
        }

        private static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            // Only a direct member access such as () => Name passes. A call or a computed
            // expression is rejected here, and a field is rejected by the property check below.
            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null)
            {
                throw new ArgumentException("Not a MemberExpression.", "propertyExpression");
            }

            var property = memberExpression.Member as PropertyInfo;
            if (property == null)
            {
                throw new ArgumentException("The MemberExpression does not represent a property.", "propertyExpression");
            }

            var getMethod = property.GetGetMethod(true);
            // GetGetMethod(true) also finds non-public getters, so private instance properties are
            // accepted; only static ones are refused.
            if (getMethod.IsStatic)
            {
                throw new ArgumentException("The property is static.", "propertyExpression");
            }
            
            return memberExpression.Member.Name;
        }
    }
}
