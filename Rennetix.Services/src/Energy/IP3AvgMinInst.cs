namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type P3AvgMinInst (type marker)
    /// </summary>
    public interface IP3AvgMinInst
    {
    }
}
