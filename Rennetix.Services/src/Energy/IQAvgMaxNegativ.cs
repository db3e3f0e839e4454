namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type QAvgMaxNegativ (type marker)
    /// </summary>
    public interface IQAvgMaxNegativ
    {
    }
}
