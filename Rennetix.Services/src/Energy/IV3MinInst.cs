namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type V3MinInst (type marker)
    /// </summary>
    public interface IV3MinInst
    {
    }
}
