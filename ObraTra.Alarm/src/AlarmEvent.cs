/*
 * Writes one alarm record as a fixed sequence of untagged binary fields and reads it back.
 * Deserialize must read in exactly the order and widths Serialize writes. Strings carry a length
 * prefix, so a record whose five strings are all empty takes 60 fixed bytes plus 5 prefix bytes,
 * 65 in all.
 */
using System.IO;

namespace ObraTra.Alarm
{
    public class AlarmEvent
    {
        #region public properties {get; set;}

        public string Area { get; set; }
        public string Source { get; set; }
        public long Time { get; set; }
        public long ActiveTime { get; set; }
        public ushort State { get; set; }
        public bool IsSuppressed { get; set; }
        public string Message { get; set; }
        public bool AckRequired { get; set; }
        public uint EventCategory { get; set; }
        public uint EventType { get; set; }
        public uint Severity { get; set; }
        public string ConditionName { get; set; }
        public long Cookie { get; set; }
        public int Priority { get; set; }
        public double CurrentValue { get; set; }
        public double ExceededLimit { get; set; }
        public string AlarmClass { get; set; }

        #endregion

        /// <summary>
        /// Changing a field's type or position here without the same change in Serialize shifts
        /// every later field.
        /// </summary>
        public void Deserialize(BinaryReader r)
        {
            long position = r.BaseStream.Position;
            try
            {
                Area = r.ReadString();
                Source = r.ReadString();
                Time = r.ReadInt64();
                ActiveTime = r.ReadInt64();
                State = r.ReadUInt16();
                IsSuppressed = r.ReadBoolean();
                Message = r.ReadString();
                AckRequired = r.ReadBoolean();
                EventCategory = r.ReadUInt32();
                EventType = r.ReadUInt32();
                Severity = r.ReadUInt32();
                ConditionName = r.ReadString();
                Cookie = r.ReadInt64();
                Priority = r.ReadInt32();
                CurrentValue = r.ReadDouble();
                ExceededLimit = r.ReadDouble();
                AlarmClass = r.ReadString();
            }
            catch
            {
                // On any read failure the stream returns to where this record began before the
                // exception is rethrown, but properties already assigned keep their new values.
                r.BaseStream.Position = position;
                throw;
            }
        }

        /// <summary>
        /// BinaryWriter.Write throws ArgumentNullException on a null string, so all five string
        /// properties must be non-null before this is called.
        /// </summary>
        public void Serialize(BinaryWriter w)
        {
            w.Write(Area);
            w.Write(Source);
            w.Write(Time);
            w.Write(ActiveTime);
            w.Write(State);
            w.Write(IsSuppressed);
            w.Write(Message);
            w.Write(AckRequired);
            w.Write(EventCategory);
            w.Write(EventType);
            w.Write(Severity);
            w.Write(ConditionName);
            w.Write(Cookie);
            w.Write(Priority);
            w.Write(CurrentValue);
            w.Write(ExceededLimit);
            w.Write(AlarmClass);
        }
    }
}
