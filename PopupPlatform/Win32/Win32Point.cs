/*
 * Stores a point as two public 32-bit integer fields, x and y, which the constructor sets
 * together.
 */
using System;
using System.Windows.Forms;

namespace PopupPlatform.Win32
{
    public struct Win32Point
    {
        public Int32 x;
        public Int32 y;

        public Win32Point(Int32 x, Int32 y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
