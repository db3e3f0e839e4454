namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U12AvgInst (type marker)
    /// </summary>
    public interface IU12AvgInst
    {
    }
}
