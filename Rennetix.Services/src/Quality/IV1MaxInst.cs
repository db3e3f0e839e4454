namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type V1MaxInst (type marker)
    /// </summary>
    public interface IV1MaxInst
    {
    }
}
