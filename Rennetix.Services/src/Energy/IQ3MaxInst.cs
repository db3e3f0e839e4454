namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type Q3MaxInst (type marker)
    /// </summary>
    public interface IQ3MaxInst
    {
    }
}
