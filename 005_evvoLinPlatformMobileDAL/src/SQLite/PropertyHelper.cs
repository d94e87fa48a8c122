/*
 * Turns a lambda such as x => x.Name into the name of the property it reads. Both overloads follow
 * the same steps; the object-returning one serves callers such as ColumnDefinition.MaxLen.
 */
namespace evvoLin.Platform.Mobile.Dal.SQLite
{
    using System;
    using System.Linq.Expressions;
    using System.Reflection;

    public static class PropertyHelper
    {
        public static string GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> property)
        {
            PropertyInfo propertyInfo = null;
            Expression body = property.Body;
            // A direct access such as x => x.Name is a MemberExpression; a nested one such as x =>
            // x.A.B gives "B".
            if (body is MemberExpression)
            {
                propertyInfo = (body as MemberExpression).Member as PropertyInfo;
            }
            else if (body is UnaryExpression)
            {
                // When a lambda returns object, a value-type property is wrapped in a Convert
                // node, which is unwrapped here; a cast around anything other than a member access
                // ends in a NullReferenceException here.
                propertyInfo = ((body as UnaryExpression).Operand as MemberExpression).Member as PropertyInfo;
            }

            // A field access or a method call leaves propertyInfo null.
            if (propertyInfo == null)
            {
                throw new ArgumentException("The lambda expression 'property' should point to a valid Property");
            }

            var propertyName = propertyInfo.Name;
            return propertyName;
        }

        public static string GetPropertyName<T>(Expression<Func<T, object>> property)
        {
            PropertyInfo propertyInfo = null;
            Expression body = property.Body;
            if (body is MemberExpression)
            {
                propertyInfo = (body as MemberExpression).Member as PropertyInfo;
            }
            else if (body is UnaryExpression)
            {
                propertyInfo = ((body as UnaryExpression).Operand as MemberExpression).Member as PropertyInfo;
            }

            if (propertyInfo == null)
            {
                throw new ArgumentException("The lambda expression 'property' should point to a valid Property");
            }

            var propertyName = propertyInfo.Name;
            return propertyName;
        }
    }
}
