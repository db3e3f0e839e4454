namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U23AvgMaxInst (type marker)
    /// </summary>
    public interface IU23AvgMaxInst
    {
    }
}
