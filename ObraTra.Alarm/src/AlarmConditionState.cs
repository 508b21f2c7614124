using System;

namespace ObraTra.Alarm
{
    /// <summary>
    /// The bits of AlarmEvent.State. Active and Acked are the alarm server's condition state bits
    /// (OPC Alarms and Events: 0x0001 is Enabled, 0x0002 Active, 0x0004 Acked); InScope is the next
    /// bit.
    /// </summary>
    [Flags]
    public enum AlarmConditionState
    {
        Active = 0x0002,
        Acked = 0x0004,
        InScope = 0x0008
    }
}
