using System;
using System.Linq.Expressions;
using System.Reflection;

namespace FRPDesign_Demo.UI.Helper
{
    /// <summary>
    /// Helper dealing with property changes.
    /// </summary>
    public class PropertyChangeHelper
    {

        /// <summary>
        /// Retrieve the name of the specified property.
        /// </summary>
        /// <typeparam name="TPropertySource">The property soource class type.</typeparam>
        /// <param name="expression">The expression of the property.</param>
        /// <returns>The name of the property.</returns>
        public static string GetPropertyName<TPropertySource>(Expression<Func<TPropertySource, object>> expression)
        {
            // The incoming expression can be of following forms:
            // 1. For value types, the expression is wrapped in a UnaryExpression with body containing a MemberExpression.
            // 2. For reference types, the expression is a direct MemberExpression.
            // http://stackoverflow.com/questions/671968/retrieving-property-name-from-lambda-expression
            LambdaExpression lambdaExpression = expression;
            MemberExpression memberExpression;

            // Value-type properties are boxed to object, so the member access sits inside a
            // Convert node and must be unwrapped first.
            if (lambdaExpression.Body is UnaryExpression)
            {
                UnaryExpression unaryExpression = lambdaExpression.Body as UnaryExpression;
                memberExpression = unaryExpression.Operand as MemberExpression;
            }
            else
            {
                memberExpression = lambdaExpression.Body as MemberExpression;
            }

            // A body that is not a member access, such as a method call, yields null rather than
            // throwing.
            if (memberExpression != null)
            {
                // A field access is also a MemberExpression; then the cast gives null and reading
                // Name throws NullReferenceException.
                PropertyInfo propertyInfo = memberExpression.Member as PropertyInfo;

                // Only the final member name is returned, so x => x.A.B gives "B".
                return propertyInfo.Name;
            }

            return null;
        }
    }
}
