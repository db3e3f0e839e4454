namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type VunbMinInst (type marker)
    /// </summary>
    public interface IVunbMinInst
    {
    }
}
