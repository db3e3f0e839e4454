namespace Rennetix.Services
{
    /// <summary>
    /// Service type Max (type marker)
    /// </summary>
    public interface IMax
    {
    }
}
