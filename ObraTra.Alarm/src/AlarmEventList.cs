/*
 * Turns a list of alarm events into a byte array, a 32-bit count followed by each event's record,
 * and rebuilds the list from such an array. An empty list becomes four bytes holding zero.
 */
using System.Collections.Generic;
using System.IO;

namespace ObraTra.Alarm
{
    public class AlarmEventList : List<AlarmEvent>
    {
        /// <summary>
        /// Clears first, so existing items are replaced; if an event fails partway, the events read
        /// before it stay in the list.
        /// </summary>
        private void Deserialize(BinaryReader reader)
        {
            Clear();
            int length = reader.ReadInt32();
            for (int i = 0; i < length; i++)
            {
                AlarmEvent alarm = new AlarmEvent();
                alarm.Deserialize(reader);
                Add(alarm);
            }
        }

        private void Serialize(BinaryWriter writer)
        {
            writer.Write(this.Count);
            foreach (AlarmEvent alarm in this)
            {
                alarm.Serialize(writer);
            }
        }

        public byte[] Serialize()
        {
            using (MemoryStream mem = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(mem);
                Serialize(writer);
                writer.BaseStream.SetLength(writer.BaseStream.Position);
                writer.Flush();
                // Closing the writer also closes mem, but MemoryStream.ToArray still returns the
                // written bytes after close.
                writer.Close();
                return mem.ToArray();
            }
        }

        public void Deserialize(byte[] bytes)
        {
            if (bytes != null)
            {
                using (MemoryStream mem = new MemoryStream(bytes))
                {
                    BinaryReader reader = new BinaryReader(mem);
                    Deserialize(reader);
                    reader.Close();
                }
            }
            else
            {
                // A null array gives an empty list rather than an error.
                Clear();
            }
        }
    }
}
