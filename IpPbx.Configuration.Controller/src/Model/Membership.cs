/*
 * Joins one user to one group by id, with an int position and no navigation references.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{    
    public class Membership
    {
        public int UserID { get; set; }
        public int GroupID { get; set; }
        public int Position { get; set; }
    }
}
