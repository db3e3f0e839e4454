namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I3H1AngleInst (type marker)
    /// </summary>
    public interface II3H1AngleInst
    {
    }
}
