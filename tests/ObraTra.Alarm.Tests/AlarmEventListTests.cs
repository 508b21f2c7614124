/*
 * Checks that AlarmEventList reads a server batch field by field, writes it back byte for byte,
 * throws on a batch cut short, and empties on null. ServerBatch writes two events whose fields are
 * all derived from the loop index i, so each expected value of the second event can be worked out
 * from i = 2.
 */
using System.IO;
using ObraTra.Alarm;
using Xunit;

namespace ObraTra.Alarm.Tests
{
    public class AlarmEventListTests
    {
        // A batch as the alarm server sends it: an Int32 count, then each event's fields in order,
        // strings 7-bit-length-prefixed UTF-8 (.NET BinaryWriter layout).
        private static byte[] ServerBatch()
        {
            MemoryStream mem = new MemoryStream();
            BinaryWriter w = new BinaryWriter(mem);
            w.Write(2);
            for (int i = 1; i <= 2; i++)
            {
                w.Write("Area" + i); w.Write("Tank" + i + ".Level"); w.Write(1000L * i); w.Write(500L * i);
                // The é makes the message's length prefix count UTF-8 bytes, not characters:
                // "Level high é2" is 13 characters but 14 bytes.
                w.Write((ushort)(3 + i)); w.Write(i == 2); w.Write("Level high \u00e9" + i); w.Write(i == 1);
                w.Write(10u + (uint)i); w.Write(20u + (uint)i); w.Write(500u * (uint)i); w.Write("HI");
                w.Write(7000L + i); w.Write(i); w.Write(81.5 * i); w.Write(80.0); w.Write("Process");
            }
            w.Flush();
            return mem.ToArray();
        }

        [Fact]
        public void BatchDecodesIntoFieldsAndEncodesBackToSameBytes()
        {
            byte[] batch = ServerBatch();
            AlarmEventList list = new AlarmEventList();
            list.Deserialize(batch);

            Assert.Equal(2, list.Count);
            // Expected values follow from i = 2 in ServerBatch: State 3+2 = 5, EventCategory 10+2
            // = 12, Severity 500×2 = 1000, Cookie 7000+2 = 7002, CurrentValue 81.5×2 = 163.0.
            AlarmEvent second = list[1];
            Assert.Equal("Area2", second.Area);
            Assert.Equal("Tank2.Level", second.Source);
            Assert.Equal(2000L, second.Time);
            Assert.Equal(1000L, second.ActiveTime);
            Assert.Equal((ushort)5, second.State);
            Assert.True(second.IsSuppressed);
            Assert.Equal("Level high \u00e92", second.Message);
            Assert.False(second.AckRequired);
            Assert.Equal(12u, second.EventCategory);
            Assert.Equal(22u, second.EventType);
            Assert.Equal(1000u, second.Severity);
            Assert.Equal("HI", second.ConditionName);
            Assert.Equal(7002L, second.Cookie);
            Assert.Equal(2, second.Priority);
            Assert.Equal(163.0, second.CurrentValue);
            Assert.Equal(80.0, second.ExceededLimit);
            Assert.Equal("Process", second.AlarmClass);
            Assert.Equal("Area1", list[0].Area);
            Assert.True(list[0].AckRequired);

            // Re-encoding has to keep the same field order and string encoding, or the bytes would
            // differ from the batch that was read.
            Assert.Equal(batch, list.Serialize());
        }

        // A batch cut inside its second event is an error, not a second event read half.
        [Fact]
        public void CutBatchThrows()
        {
            byte[] batch = ServerBatch();
            // Dropping the last 5 bytes cuts into the second event's closing string "Process",
            // whose 7 bytes of text follow a one-byte length, so the reader runs out in the middle
            // of that string.
            Assert.Throws<EndOfStreamException>(() => new AlarmEventList().Deserialize(batch[..^5]));
        }

        [Fact]
        public void NullBatchClearsTheList()
        {
            AlarmEventList list = new AlarmEventList();
            list.Deserialize(ServerBatch());
            // A null batch empties the list rather than leaving the two events read just before.
            list.Deserialize(null);
            Assert.Empty(list);
        }
    }
}
