namespace Rennetix.Services
{
    /// <summary>
    /// Value updatable from new information
    /// </summary>
    public interface IProtoValue
    {
        /// <summary>
        /// It takes object, so any argument type compiles; the bool is the only outcome it reports.
        /// </summary>
        bool UpdateWith(object new_info);
    }
}
