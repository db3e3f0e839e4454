namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type I1MinInst (type marker)
    /// </summary>
    public interface II1MinInst
    {
    }
}
