namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U23Inst (type marker)
    /// </summary>
    public interface IU23Inst
    {
    }
}
