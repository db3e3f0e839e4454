namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type Q3AvgMinInst (type marker)
    /// </summary>
    public interface IQ3AvgMinInst
    {
    }
}
