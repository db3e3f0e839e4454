namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U31AvgMaxInst (type marker)
    /// </summary>
    public interface IU31AvgMaxInst
    {
    }
}
