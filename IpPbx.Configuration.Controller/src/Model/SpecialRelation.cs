/*
 * One entry in a SpecialRelationList naming a partner user by id, with its position and an int
 * relation type, and a reference back to the list.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class SpecialRelation
    {
        public int SpecialRelationID { get; set; }
        public int SpecialRelationListID { get; set; }
        public int SpecialRelationNumber { get; set; }
        public int PartnerUserID { get; set; }
        public int RelationType { get; set; }
        public byte[] Timestamp { get; set; }
    
        public virtual SpecialRelationList SpecialRelationList { get; set; }
    }
}
