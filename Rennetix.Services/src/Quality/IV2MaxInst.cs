namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type V2MaxInst (type marker)
    /// </summary>
    public interface IV2MaxInst
    {
    }
}
