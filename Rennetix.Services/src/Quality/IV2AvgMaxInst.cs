namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type V2AvgMaxInst (type marker)
    /// </summary>
    public interface IV2AvgMaxInst
    {
    }
}
