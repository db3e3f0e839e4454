namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U23AvgMinInst (type marker)
    /// </summary>
    public interface IU23AvgMinInst
    {
    }
}
