namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type V2H1AngleInst (type marker)
    /// </summary>
    public interface IV2H1AngleInst
    {
    }
}
