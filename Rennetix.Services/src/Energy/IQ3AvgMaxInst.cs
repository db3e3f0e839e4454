namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type Q3AvgMaxInst (type marker)
    /// </summary>
    public interface IQ3AvgMaxInst
    {
    }
}
