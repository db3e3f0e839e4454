namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type USysInst (type marker)
    /// </summary>
    public interface IUSysInst
    {
    }
}
