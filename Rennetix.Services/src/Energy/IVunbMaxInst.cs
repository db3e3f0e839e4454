namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type VunbMaxInst (type marker)
    /// </summary>
    public interface IVunbMaxInst
    {
    }
}
