namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type Q1Inst (type marker)
    /// </summary>
    public interface IQ1Inst
    {
    }
}
