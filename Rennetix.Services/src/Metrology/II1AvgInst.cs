namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I1AvgInst (type marker)
    /// </summary>
    public interface II1AvgInst
    {
    }
}
