namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type P3MinInst (type marker)
    /// </summary>
    public interface IP3MinInst
    {
    }
}
