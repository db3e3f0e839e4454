namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type ISysInst (type marker)
    /// </summary>
    public interface IISysInst
    {
    }
}
