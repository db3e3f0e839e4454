namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I3AvgInst (type marker)
    /// </summary>
    public interface II3AvgInst
    {
    }
}
