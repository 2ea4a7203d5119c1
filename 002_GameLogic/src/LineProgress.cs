/*
 * Holds the state of one row or column of a given length: its type and index, a list of
 * GroupProgress entries that callers fill, and a settable Completed flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utils;
using DataBaseLib;

namespace GameLogic
{
    public class LineProgress<T>
    {
        public readonly LineType LineType;
        public readonly Index1<T> Index;
        public readonly int Length;
        public readonly List<GroupProgress> GroupProgressList = new List<GroupProgress>();
        public bool Completed;
        
        public LineProgress(LineType lineType, Index1<T> index, int length)
        {
            LineType = lineType;
            Index = index;
            Length = length;
        }
    }
}
