namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type InMinInst (type marker)
    /// </summary>
    public interface IInMinInst
    {
    }
}
