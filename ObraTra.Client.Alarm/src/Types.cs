namespace ObraTra.Client.Alarm
{
    public enum AlarmFilterType
    {
        ActiveUnacked,
        ActiveAcked,
        ActiveAll,
        Custom
    }

    /// <summary>
    /// The fields a sort level can use; the sort dialog's combos list them in this order, so a
    /// field's value is its index there.
    /// </summary>
    public enum SortFields
    {
        None,
        Ack,
        State,
        Date,
        Message,
        Priority
    }

    public enum SortOrders
    {
        Asc = 0,
        Desc = 1
    }

    public enum CompareSteps
    {
        First,
        Second,
        Third
    }

    /// <summary>
    /// AlarmEvent.Priority values.
    /// </summary>
    public enum Priorities
    {
        Low = 1,
        Medium = 2,
        High = 3,
        Urgent = 4
    }
}
