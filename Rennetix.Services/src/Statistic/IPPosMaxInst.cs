namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type PPosMaxInst (type marker)
    /// </summary>
    public interface IPPosMaxInst
    {
    }
}
