namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type QNegativeHistory (type marker)
    /// </summary>
    public interface IQNegativeHistory
    {
    }
}
