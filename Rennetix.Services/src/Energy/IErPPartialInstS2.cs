namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type ErPPartialInstS2 (type marker)
    /// </summary>
    public interface IErPPartialInstS2
    {
    }
}
