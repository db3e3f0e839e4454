namespace Rennetix.Services
{
    /// <summary>
    /// Service type ExternalTempratures (type marker)
    /// </summary>
    public interface IExternalTempratures
    {
    }
}
