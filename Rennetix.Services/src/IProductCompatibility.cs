namespace Rennetix.Services
{
    /// <summary>
    /// Product version a device reports, read to pick the services compatible with it
    /// </summary>
    public interface IProductCompatibility
    {
    }
}
