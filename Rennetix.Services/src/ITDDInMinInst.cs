namespace Rennetix.Services
{
    /// <summary>
    /// Service type TDDInMinInst (type marker)
    /// </summary>
    public interface ITDDInMinInst
    {
    }
}
