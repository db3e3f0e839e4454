namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U31Inst (type marker)
    /// </summary>
    public interface IU31Inst
    {
    }
}
