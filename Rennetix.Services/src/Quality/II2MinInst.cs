namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type I2MinInst (type marker)
    /// </summary>
    public interface II2MinInst
    {
    }
}
