namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type I2AvgMinInst (type marker)
    /// </summary>
    public interface II2AvgMinInst
    {
    }
}
