namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type Q3MinInst (type marker)
    /// </summary>
    public interface IQ3MinInst
    {
    }
}
