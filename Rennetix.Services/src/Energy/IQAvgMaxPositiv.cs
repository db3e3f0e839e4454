namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type QAvgMaxPositiv (type marker)
    /// </summary>
    public interface IQAvgMaxPositiv
    {
    }
}
