namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U12AvgMaxInst (type marker)
    /// </summary>
    public interface IU12AvgMaxInst
    {
    }
}
