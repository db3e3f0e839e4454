namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type UunbMaxInst (type marker)
    /// </summary>
    public interface IUunbMaxInst
    {
    }
}
