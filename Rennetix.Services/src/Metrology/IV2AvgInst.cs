namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type V2AvgInst (type marker)
    /// </summary>
    public interface IV2AvgInst
    {
    }
}
