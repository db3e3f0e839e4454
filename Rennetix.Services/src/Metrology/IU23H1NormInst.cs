namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U23H1NormInst (type marker)
    /// </summary>
    public interface IU23H1NormInst
    {
    }
}
