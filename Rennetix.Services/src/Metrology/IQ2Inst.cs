namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type Q2Inst (type marker)
    /// </summary>
    public interface IQ2Inst
    {
    }
}
