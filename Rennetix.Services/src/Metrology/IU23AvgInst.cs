namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U23AvgInst (type marker)
    /// </summary>
    public interface IU23AvgInst
    {
    }
}
