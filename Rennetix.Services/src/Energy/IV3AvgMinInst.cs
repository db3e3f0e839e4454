namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type V3AvgMinInst (type marker)
    /// </summary>
    public interface IV3AvgMinInst
    {
    }
}
