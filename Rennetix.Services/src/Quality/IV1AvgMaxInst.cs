namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type V1AvgMaxInst (type marker)
    /// </summary>
    public interface IV1AvgMaxInst
    {
    }
}
