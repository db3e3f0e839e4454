namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type MaxCurrentsInst (type marker)
    /// </summary>
    public interface IMaxCurrentsInst
    {
    }
}
