namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type V1MinInst (type marker)
    /// </summary>
    public interface IV1MinInst
    {
    }
}
