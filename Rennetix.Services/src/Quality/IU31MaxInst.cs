namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U31MaxInst (type marker)
    /// </summary>
    public interface IU31MaxInst
    {
    }
}
