namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type ErPPartialInst (type marker)
    /// </summary>
    public interface IErPPartialInst
    {
    }
}
