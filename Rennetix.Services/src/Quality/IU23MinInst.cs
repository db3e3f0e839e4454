namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U23MinInst (type marker)
    /// </summary>
    public interface IU23MinInst
    {
    }
}
