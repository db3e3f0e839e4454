namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U23H1AngleInst (type marker)
    /// </summary>
    public interface IU23H1AngleInst
    {
    }
}
