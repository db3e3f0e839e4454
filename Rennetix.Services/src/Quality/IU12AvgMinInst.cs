namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U12AvgMinInst (type marker)
    /// </summary>
    public interface IU12AvgMinInst
    {
    }
}
