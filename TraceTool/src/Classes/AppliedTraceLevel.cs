/*
 * Records one applied trace level entry by name and source file, stamped with the construction
 * time; applied stays Add unless set.
 */
using System;

namespace TraceTool.Classes
{
    public class AppliedTraceLevel
    {
        public enum Applied
        {
            Add = 0,
            Set = 1
        }

        public Applied applied;
        public DateTime date;
        public string name =  "";
        public string file = "";

        public AppliedTraceLevel(string name, string file)
        {
            this.name = name;
            this.file = file;
            date = DateTime.Now;
        }
    }
}
