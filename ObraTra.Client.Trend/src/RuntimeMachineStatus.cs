/*
 * States of a runtime machine, numbered 0 to 10 in declaration order, so a numeric comparison
 * ranks states by that order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;

namespace ObraTra.Client.Trend
{
    public enum RuntimeMachineStatus
    {
        Instanciated = 0,
        Initializing = 1,
        Created = 2,
        Idle = 3,
        Starting = 4,
        Active = 5,
        Pausing = 6,
        Paused = 7,
        Resuming = 8,
        Stopping = 9,
        Stopped = 10
    }
}
