namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type V2MinInst (type marker)
    /// </summary>
    public interface IV2MinInst
    {
    }
}
