namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type InAvgInst (type marker)
    /// </summary>
    public interface IInAvgInst
    {
    }
}
