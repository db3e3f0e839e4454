namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type V1AvgInst (type marker)
    /// </summary>
    public interface IV1AvgInst
    {
    }
}
