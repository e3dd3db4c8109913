/*
 * Plain holder of import defaults; UserNumbers reads importPublic, createInternal and both digit
 * counts from it, and sets importPublic back to true.
 */
namespace DirectoryHelper.ImportManager
{
  public class UserDefaultValues
  {
    public bool CopyCallRoutingsAndAnnouncements;
    public int DefaultLocationID;
    public bool DetectLocationByTelephoneNumber;
    public int ProfileID;
    public int[] GroupIDs;
    public bool importPublic;
    public bool createInternal;
    public int DigitsOfInternalNumber;
    public int DigitsOfInternalFaxNumber;
    public int FeatureProfileID;
    public int AdminProfileID;
    public UserDefaultValues()
    {
    }
  }
}
