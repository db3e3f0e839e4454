namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U31H1NormInst (type marker)
    /// </summary>
    public interface IU31H1NormInst
    {
    }
}
