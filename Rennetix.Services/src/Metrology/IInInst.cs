namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type InInst (type marker)
    /// </summary>
    public interface IInInst
    {
    }
}
