namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type V2AvgMinInst (type marker)
    /// </summary>
    public interface IV2AvgMinInst
    {
    }
}
