namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U12Inst (type marker)
    /// </summary>
    public interface IU12Inst
    {
    }
}
