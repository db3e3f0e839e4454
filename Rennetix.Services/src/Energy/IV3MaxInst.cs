namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type V3MaxInst (type marker)
    /// </summary>
    public interface IV3MaxInst
    {
    }
}
