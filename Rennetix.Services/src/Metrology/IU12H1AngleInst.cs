namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U12H1AngleInst (type marker)
    /// </summary>
    public interface IU12H1AngleInst
    {
    }
}
