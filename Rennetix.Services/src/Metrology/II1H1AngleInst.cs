namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I1H1AngleInst (type marker)
    /// </summary>
    public interface II1H1AngleInst
    {
    }
}
