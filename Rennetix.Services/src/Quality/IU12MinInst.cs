namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U12MinInst (type marker)
    /// </summary>
    public interface IU12MinInst
    {
    }
}
