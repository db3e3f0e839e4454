namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type ErPInst (type marker)
    /// </summary>
    public interface IErPInst
    {
    }
}
