namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type MinCurrentsInst (type marker)
    /// </summary>
    public interface IMinCurrentsInst
    {
    }
}
