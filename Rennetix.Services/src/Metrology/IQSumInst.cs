namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type QSumInst (type marker)
    /// </summary>
    public interface IQSumInst
    {
    }
}
