namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type SSumInst (type marker)
    /// </summary>
    public interface ISSumInst
    {
    }
}
