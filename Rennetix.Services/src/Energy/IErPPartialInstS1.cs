namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type ErPPartialInstS1 (type marker)
    /// </summary>
    public interface IErPPartialInstS1
    {
    }
}
