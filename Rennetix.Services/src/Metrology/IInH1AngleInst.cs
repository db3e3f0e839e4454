namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type InH1AngleInst (type marker)
    /// </summary>
    public interface IInH1AngleInst
    {
    }
}
