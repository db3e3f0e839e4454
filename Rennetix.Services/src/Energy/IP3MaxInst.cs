namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type P3MaxInst (type marker)
    /// </summary>
    public interface IP3MaxInst
    {
    }
}
