namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type InH1NormInst (type marker)
    /// </summary>
    public interface IInH1NormInst
    {
    }
}
