/*
 * Kinds of user email address; only a personal address exists, with value 0.
 */
namespace IpPbx.Web.Controller.Entities
{
    public enum UserEmailAddressType
    {
        PersonalEmailAddress = 0,
    }
}
