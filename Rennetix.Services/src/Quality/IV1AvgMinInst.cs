namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type V1AvgMinInst (type marker)
    /// </summary>
    public interface IV1AvgMinInst
    {
    }
}
