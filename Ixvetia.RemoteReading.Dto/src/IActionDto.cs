namespace Ixvetia.RemoteReading.Dto
{
    /// <summary>
    /// Marks the action contracts.
    /// </summary>
    public interface IActionDto
    {
    }
}
