/*
 * A flattened priority entry pairing a handler type with an event type, plus a comparer that sorts
 * records by ascending priority.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.Input
{
    public struct PriorityRecord
    {
        public int priority;
        public Type typeOfEvent;
        public Type typeWithHandler;

        public override string ToString()
        {
            return string.Format("{0} [{1}]", typeWithHandler, typeOfEvent);
        }

        public class Comparer : Comparer<PriorityRecord>
        {
            public override int Compare(PriorityRecord x, PriorityRecord y)
            {
                // For example, priorities 3 and 7 compare as -4, so the record with 3 sorts first.
                return x.priority - y.priority;
            }
        }
    }
}
