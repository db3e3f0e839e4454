namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U31AvgMinInst (type marker)
    /// </summary>
    public interface IU31AvgMinInst
    {
    }
}
