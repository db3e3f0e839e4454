namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionExerciser (type marker)
    /// </summary>
    public interface ICfgSectionExerciser
    {
    }
}
