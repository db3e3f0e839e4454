namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type I3MinInst (type marker)
    /// </summary>
    public interface II3MinInst
    {
    }
}
