/*
 * Defines a unit of work whose run method is handed a BackgroundWorker.
 */
using System.ComponentModel;

namespace BrabeLia
{
    public interface IBackWork
    {
        void run(BackgroundWorker bgworker);
    }
}
