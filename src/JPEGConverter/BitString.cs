/*
 * Holds a value together with a length in two public, mutable fields.
 */
using UnityEngine;

namespace JPEGConverter
{
    public class BitString
    {
        public int len;
        public int val;
    }
}
