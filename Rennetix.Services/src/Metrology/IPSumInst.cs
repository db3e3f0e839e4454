namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type PSumInst (type marker)
    /// </summary>
    public interface IPSumInst
    {
    }
}
