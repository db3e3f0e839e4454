// Stand-in for Rlc.Cron's event signature: the cron object that raised the event.
namespace Rlc.Cron
{
    public delegate void CronObjectEventHandler(CronObject cron);
}
