namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type I1AvgMinInst (type marker)
    /// </summary>
    public interface II1AvgMinInst
    {
    }
}
