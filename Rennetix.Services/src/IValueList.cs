/*
 * Extends IValue with a list of child IValue entries, exposed through a get-only property.
 */
namespace Rennetix.Services
{
    public interface IValueList : IValue
    {
        System.Collections.Generic.IList<IValue> ValueList
        {
            get;
        }
    }
}
