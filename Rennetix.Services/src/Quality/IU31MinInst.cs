namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U31MinInst (type marker)
    /// </summary>
    public interface IU31MinInst
    {
    }
}
