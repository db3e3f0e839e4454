namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U31H1AngleInst (type marker)
    /// </summary>
    public interface IU31H1AngleInst
    {
    }
}
