namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type V1H1AngleInst (type marker)
    /// </summary>
    public interface IV1H1AngleInst
    {
    }
}
