namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type I3AvgMinInst (type marker)
    /// </summary>
    public interface II3AvgMinInst
    {
    }
}
