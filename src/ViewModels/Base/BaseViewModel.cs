/*
 * Gives view models change notification: NotifyPropertyChanged takes a lambda naming a property
 * and raises PropertyChanged with that property's name.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SpaceNaviBitmapExTest.ViewModels.Base
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged<TProperty>(Expression<Func<TProperty>> property)
        {
            MemberExpression memberExpression;
            // A boxing conversion wraps the member access in a UnaryExpression, for example when a
            // value-type property is passed as object, so its operand is unwrapped first; any
            // other body shape fails the cast.
            if (property.Body is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression)property.Body;
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
            {
                memberExpression = (MemberExpression)property.Body;
            }

            OnPropertyChanged(memberExpression.Member.Name);
        }

        private void OnPropertyChanged(string propertyName)
        {
            try
            {
                // Copying the delegate to a local keeps it from becoming null between the check
                // and the call if a handler unsubscribes in between.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            catch { throw; }
        }
    }

}
