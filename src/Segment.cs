/*
 * segment returns a new empty ArrayList; mes must be non-null because its Length is read.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Jalmera.Core
{
    class Segment
    {
        public static ArrayList segment(String[] mes)
        {
            ArrayList q = new ArrayList();
            for (int i = 0; i < mes.Length - 1; i++)
            {
                
                
            }

            return q;
        }

    }
}
