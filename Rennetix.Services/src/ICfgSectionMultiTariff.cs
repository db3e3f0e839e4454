namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionMultiTariff (type marker)
    /// </summary>
    public interface ICfgSectionMultiTariff
    {
    }
}
