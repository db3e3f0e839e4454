namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type UunbMinInst (type marker)
    /// </summary>
    public interface IUunbMinInst
    {
    }
}
