namespace Rennetix.Services
{
    /// <summary>
    /// Service type Min (type marker)
    /// </summary>
    public interface IMin
    {
    }
}
