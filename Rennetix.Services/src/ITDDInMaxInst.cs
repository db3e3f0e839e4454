namespace Rennetix.Services
{
    /// <summary>
    /// Service type TDDInMaxInst (type marker)
    /// </summary>
    public interface ITDDInMaxInst
    {
    }
}
