/*
 * Derives public and internal numbers for one user's phone and fax. The constructor runs
 * ProcessNumber for the phone number, then for the fax number. Each pass makes the found number
 * canonical using the location's canonical dial settings, which are cached on the manager, and
 * NumberByDigit cuts the internal extension from the trailing digits. Both methods write to the
 * shared UserDefaultValues, and importPublic is true by the end of each pass.
 */
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.PublicNumbers;
using SWConfigDataSharedLib.Helpers;

namespace DirectoryHelper.ImportManager
{
  public class UserNumbers
  {
    public string UserName;
    public string PublicNumber;
    public string InternalNumber;
    public string PublicFaxNumber;
    public string InternalFaxNumber;
    public bool bFaxNumber;

    public UserNumbers(UserImportManager userImportManager,
                       PublicNumberEnum publicNumberEnum,
                       LocationEntry location,
                       string UserName,
                       string FoundNumber,
                       string FoundFaxNumber,
                       UserDefaultValues userDefaultValues)
    {       

      // Order matters: the first pass leaves importPublic true, so the fax pass always takes the
      // public branch and keeps its public number.
      ProcessNumber(
        userImportManager,
        publicNumberEnum,
        location,
        UserName,
        FoundNumber,
        userDefaultValues,
        false);

      ProcessNumber(
        userImportManager,
        publicNumberEnum,
        location,
        UserName,
        FoundFaxNumber,
        userDefaultValues,
        true);
    }

    private void ProcessNumber(
      UserImportManager userImportManager,
      PublicNumberEnum publicNumberEnum,
      LocationEntry location,
      string UserName,
      string FoundNumber,
      UserDefaultValues userDefaultValues,
      bool bIsFax
    
      )
    {
      string PublicNumber;
      string InternalNumber;

      // PublicNumber and InternalNumber
      if (userDefaultValues.importPublic || userDefaultValues.createInternal)
      {
        // The cached dial entry is reloaded only when none is cached or it belongs to another
        // location. A null entry means numbers are only stripped, not made canonical.
        if (userImportManager.canonicalDialUser == null || 
          userImportManager.canonicalDialUser.LocationID != location.LocationID)
        {
          userImportManager.canonicalDialUserEnum.ExecuteLocationFilter(location.LocationID, new SWConfigDataClientLib.Data.OrderByList());
          if (userImportManager.canonicalDialUserEnum.PrimaryCollection.Count > 0)
            userImportManager.canonicalDialUser = userImportManager.canonicalDialUserEnum.PrimaryCollection[0];
          else
            userImportManager.canonicalDialUser = null;
        }  

        if (NumberHelper.IsNumberCanonical (FoundNumber)) 
        {
          if (userImportManager.canonicalDialUser == null)
            PublicNumber = NumberHelper.removeNonValidChars (FoundNumber);
          else
            PublicNumber = userImportManager.m_AdminFacade.MakeNumberCanonical (NumberHelper.removeNonValidChars (FoundNumber), location.LocationID);
        }
        else if (userImportManager.canonicalDialUser == null)
          PublicNumber = NumberHelper.removeNonValidChars (FoundNumber);
        else
        {
          // A non-canonical number gets the location's public access prefix before conversion. Any
          // exception falls back to the stripped number.
          try
          {
            string strFoundNumberBase;
            if (NumberHelper.IsNumberCanonical(FoundNumber))
            {
              strFoundNumberBase = FoundNumber;
            }
            else
            {
              strFoundNumberBase = location.DefaultPublicAccessPrefix + FoundNumber;
            }
            string strPublicNumber = userImportManager.m_AdminFacade.MakeNumberCanonical(strFoundNumberBase, location.LocationID);
            // With access prefix 0 and an empty found number the base is just 0, which yields an
            // empty public number.
            if (strFoundNumberBase == "0")
            {
              strPublicNumber = "";
            }
            PublicNumber = strPublicNumber;
          }
          catch
          {
            PublicNumber = NumberHelper.removeNonValidChars(FoundNumber);
          }
        }
      }
      else
        PublicNumber = "";

      InternalNumber = "";
      // The fax digit count applies only to a fax with a public number. Otherwise, including a fax
      // whose public number is empty, DigitsOfInternalNumber is used.
      if (PublicNumber.Length > 0 &  bIsFax)
      {
        InternalNumber = NumberByDigit(userDefaultValues, FoundNumber, userDefaultValues.DigitsOfInternalFaxNumber);
      }
      else
      {
        InternalNumber = NumberByDigit(userDefaultValues, FoundNumber, userDefaultValues.DigitsOfInternalNumber);
      }

      // The internal number is kept even when the public one is dropped.
      if (!userDefaultValues.importPublic) PublicNumber = "";

      if (bIsFax)
      {
        PublicFaxNumber = PublicNumber;
        InternalFaxNumber = InternalNumber;
      }
      else
      {
        this.PublicNumber = PublicNumber;
        this.InternalNumber = InternalNumber;
      }

      userDefaultValues.importPublic = true;
    }

    /// <summary>
    /// Takes the last N characters of the stripped number, so 498912345 with N of 3 gives 345. A
    /// shorter number or an N of 0 gives an empty string. A successful cut also sets importPublic.
    /// </summary>
    private string NumberByDigit(UserDefaultValues userDefaultValues, string foundNumber, int digitsOfInternalNumber)
    {
      string InternalNumber = NumberHelper.removeNonValidChars(foundNumber);
      if (InternalNumber.Length >= digitsOfInternalNumber && digitsOfInternalNumber != 0)
      {
        InternalNumber = InternalNumber.Substring(InternalNumber.Length - digitsOfInternalNumber);
        userDefaultValues.importPublic = true;
      }
      else
      {
        return InternalNumber = "";
      }

      return InternalNumber;
    }
  }
}
