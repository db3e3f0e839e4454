namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U31AvgInst (type marker)
    /// </summary>
    public interface IU31AvgInst
    {
    }
}
