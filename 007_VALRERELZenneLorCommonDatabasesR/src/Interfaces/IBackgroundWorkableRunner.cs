namespace VALREREL.ZenneLor.Common.Databases.Runners.Interfaces
{
    /// <summary>
    /// Marks a runner that can run inside a BackgroundWorker (AbstractBackgroundWorkableRunner).
    /// </summary>
    public interface IBackgroundWorkableRunner
    {
    }
}
