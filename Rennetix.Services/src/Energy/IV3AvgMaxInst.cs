namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type V3AvgMaxInst (type marker)
    /// </summary>
    public interface IV3AvgMaxInst
    {
    }
}
