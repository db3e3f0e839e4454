namespace Rennetix.Services
{
    /// <summary>
    /// Service type InternalTemprature (type marker)
    /// </summary>
    public interface IInternalTemprature
    {
    }
}
