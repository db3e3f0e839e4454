/*
 * Adds WhereIn to IQueryable, which keeps the elements whose selected property equals any of the
 * given values. The filter is built as an expression tree rather than a delegate, so a LINQ
 * provider can translate it into its own query. Both overloads share GetWhereInExpression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Rennetix.Base.Extend
{
    public static class QueryableExtensions
    {
        private static Expression<Func<TElement, bool>> GetWhereInExpression<TElement, TValue>(Expression<Func<TElement, TValue>> propertySelector,IEnumerable<TValue> values)    
        {    
            var lambdaParam = propertySelector.Parameters.Single();    
        
            // With no values nothing can match, so the lambda body is the constant false and the
            // query returns no elements.
            if (!values.Any())    
            {    
                var lambdaBody = Expression.Constant(false, typeof(bool));    
                return Expression.Lambda<Func<TElement, bool>>(lambdaBody, Expression.Parameter(typeof(TElement), "e"));    
            }    
         
            // Each value becomes a typed constant compared with the selector body, which yields
            // one equality per value.
            var equalExpressions = values.Select(value => Expression.Equal(propertySelector.Body, Expression.Constant(value, typeof(TValue))));    
            // For the values 1, 2 and 3 this folds to ((p == 1) Or (p == 2)) Or (p == 3).
            var lambdaBody1 = equalExpressions.Aggregate((accumulate, equal) => Expression.Or(accumulate, equal));           
            
             // Reuses the selector's own parameter, because the comparison bodies refer to that
             // parameter.
             return Expression.Lambda<Func<TElement, bool>>(lambdaBody1, lambdaParam);    
        }  
        public static IQueryable<TElement> WhereIn<TElement, TValue>(this IQueryable<TElement> source,     
        Expression<Func<TElement, TValue>> propertySelector,params TValue[] values)    
        {    
            return source.Where(QueryableExtensions.GetWhereInExpression(propertySelector, values));    
        }    
    
        public static IQueryable<TElement> WhereIn<TElement, TValue>(this IQueryable<TElement> source,    
    
         Expression<Func<TElement, TValue>> propertySelector, IEnumerable<TValue> values)    
        {    
            return source.Where(QueryableExtensions.GetWhereInExpression(propertySelector, values));    
        }  
    }
}
