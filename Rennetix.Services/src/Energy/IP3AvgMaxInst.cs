namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type P3AvgMaxInst (type marker)
    /// </summary>
    public interface IP3AvgMaxInst
    {
    }
}
