/*
 * A list of PenView items whose Add simply hands each pen to the base list.
 */
using System.Collections.Generic;

namespace ObraTra.Client.Trend
{
    public class PenViews : List<PenView>
    {
        public void Add(PenView pen)
        {
            base.Add(pen);
        }
    }
}
