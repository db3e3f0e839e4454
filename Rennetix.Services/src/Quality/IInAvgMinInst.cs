namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type InAvgMinInst (type marker)
    /// </summary>
    public interface IInAvgMinInst
    {
    }
}
