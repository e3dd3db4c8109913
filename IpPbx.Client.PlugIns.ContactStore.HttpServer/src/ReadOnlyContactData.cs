/*
 * Wraps an existing IContactData so it can be handed out without being changed. Every getter reads
 * the matching member of the wrapped object, every setter is empty, and the two lookup methods
 * delegate as well. The wrapper holds only the one reference given to its constructor, so each
 * value it returns comes from that object at the moment of the read. XmlRoot sets the root element
 * name for XmlSerializer, and Serializable lets binary formatters store the wrapped reference,
 * which is the only field.
 */
namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
    using System;
    using System.Xml.Serialization;
    using IpPbx.Client.PlugIns.Contacts;

    /// <summary>
    /// Makes XmlSerializer write the root element as ContactData instead of the class name
    /// ReadOnlyContactData; reading XML into this type expects that same root name.
    /// </summary>
    [XmlRoot("ContactData")]
    [Serializable]
    public class ReadOnlyContactData: IContactData
    {
        /// <summary>
        /// The single source of every value; it is set only in the constructor and read on each
        /// property access, and nothing is cached beside it.
        /// </summary>
        private IContactData contactData;

        /// <summary>
        /// There is no null check. Passing null builds the wrapper without error, but the first
        /// property or method call then throws a NullReferenceException. The reference is stored as
        /// given, so changes made to that same object through other references show up in this
        /// wrapper's getters.
        /// </summary>
        public ReadOnlyContactData(IContactData data)
        {
            this.contactData = data;
        }

        /// <summary>
        /// This pattern holds for every property below. The getter returns the wrapped member
        /// unchanged, including null, and the setter body is empty. The empty setter keeps the
        /// property read/write, which XmlSerializer requires before it writes a public property to
        /// XML; on deserialization any incoming value is dropped.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                return this.contactData.DatabaseName;
            }

            // Assigning, for example wrapper.DatabaseName = "x", compiles and returns without
            // error, but a later get still yields the wrapped object's value. Nothing is stored,
            // and no exception signals the ignored write.
            set { }
        }

        /// <summary>
        /// Passed through as the raw string; nothing is parsed or escaped here, so any format rules
        /// are those of whatever filled the wrapped object.
        /// </summary>
        public string DistinguishedName
        {
            get
            {
                return this.contactData.DistinguishedName;
            }

            set { }
        }

        /// <summary>
        /// The identifier properties from DatabaseID to EntryIDMeta cannot be changed through this
        /// wrapper. Code that must alter them has to hold the wrapped object itself.
        /// </summary>
        public string DatabaseID
        {
            get
            {
                return this.contactData.DatabaseID;
            }

            set { }
        }

        public string StoreID
        {
            get
            {
                return this.contactData.StoreID;
            }

            set { }
        }

        public string EntryID
        {
            get
            {
                return this.contactData.EntryID;
            }

            set { }
        }

        public string EntryIDMeta
        {
            get
            {
                return this.contactData.EntryIDMeta;
            }

            set { }
        }

        /// <summary>
        /// This wrapper does not build DisplayName from Firstname and Lastname. Whatever the
        /// wrapped object returns, including null or empty, passes straight through.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.contactData.DisplayName;
            }

            set { }
        }

        /// <summary>
        /// Trace: if the wrapped Firstname is "Ann", wrapper.Firstname returns "Ann". After
        /// wrapper.Firstname = "Bob" it still returns "Ann". If the wrapped object itself is
        /// changed to "Eve", the wrapper then returns "Eve".
        /// </summary>
        public string Firstname
        {
            get
            {
                return this.contactData.Firstname;
            }

            set { }
        }

        public string Lastname
        {
            get
            {
                return this.contactData.Lastname;
            }

            set { }
        }

        public string Title
        {
            get
            {
                return this.contactData.Title;
            }

            set { }
        }

        public string Company
        {
            get
            {
                return this.contactData.Company;
            }

            set { }
        }

        /// <summary>
        /// Null and empty string stay distinct; the wrapper never turns null into "". Callers that
        /// test for missing text need to handle both cases.
        /// </summary>
        public string Department
        {
            get
            {
                return this.contactData.Department;
            }

            set { }
        }

        /// <summary>
        /// Kept as a string, so a room value such as 0.12 or B-204 keeps its leading zeros and
        /// letters exactly as supplied.
        /// </summary>
        public string Officeroomnumber
        {
            get
            {
                return this.contactData.Officeroomnumber;
            }

            set { }
        }

        /// <summary>
        /// The five business address parts are forwarded one by one. This class joins nothing, so
        /// building a single-line address is left to the caller.
        /// </summary>
        public string Businessaddressstreet
        {
            get
            {
                return this.contactData.Businessaddressstreet;
            }

            set { }
        }

        public string Businessaddresspostalcode
        {
            get
            {
                return this.contactData.Businessaddresspostalcode;
            }

            set { }
        }

        public string Businessaddresscity
        {
            get
            {
                return this.contactData.Businessaddresscity;
            }

            set { }
        }

        public string Businessaddressstate
        {
            get
            {
                return this.contactData.Businessaddressstate;
            }

            set { }
        }

        /// <summary>
        /// Country is plain text; no code lookup or translation happens here.
        /// </summary>
        public string Businessaddresscountry
        {
            get
            {
                return this.contactData.Businessaddresscountry;
            }

            set { }
        }

        /// <summary>
        /// Private address parts follow the same per-field pass-through as the business block.
        /// Writes to them are dropped the same way, so assigning a whole address into this wrapper
        /// changes none of the five values.
        /// </summary>
        public string Privateaddressstreet
        {
            get
            {
                return this.contactData.Privateaddressstreet;
            }

            set { }
        }

        public string Privateaddresspostalcode
        {
            get
            {
                return this.contactData.Privateaddresspostalcode;
            }

            set { }
        }

        public string Privateaddresscity
        {
            get
            {
                return this.contactData.Privateaddresscity;
            }

            set { }
        }

        public string Privateaddressstate
        {
            get
            {
                return this.contactData.Privateaddressstate;
            }

            set { }
        }

        public string Privateaddresscountry
        {
            get
            {
                return this.contactData.Privateaddresscountry;
            }

            set { }
        }

        /// <summary>
        /// This is the third address block, with the same five-part layout. Each read returns what
        /// the wrapped object holds at the moment of the call, so two reads can differ if that
        /// object changes in between.
        /// </summary>
        public string Otheraddressstreet
        {
            get
            {
                return this.contactData.Otheraddressstreet;
            }

            set { }
        }

        public string Otheraddresspostalcode
        {
            get
            {
                return this.contactData.Otheraddresspostalcode;
            }

            set { }
        }

        public string Otheraddresscity
        {
            get
            {
                return this.contactData.Otheraddresscity;
            }

            set { }
        }

        public string Otheraddressstate
        {
            get
            {
                return this.contactData.Otheraddressstate;
            }

            set { }
        }

        public string Otheraddresscountry
        {
            get
            {
                return this.contactData.Otheraddresscountry;
            }

            set { }
        }

        /// <summary>
        /// EMail, EMail2 and EMail3 are three independent pass-throughs. There is no fallback from
        /// one to another here, so an empty EMail stays empty even when EMail2 is set.
        /// </summary>
        public string EMail
        {
            get
            {
                return this.contactData.EMail;
            }

            set { }
        }

        public string EMail2
        {
            get
            {
                return this.contactData.EMail2;
            }

            set { }
        }

        public string EMail3
        {
            get
            {
                return this.contactData.EMail3;
            }

            set { }
        }

        /// <summary>
        /// The member keeps the interface's spelling. XmlSerializer writes it as the element
        /// SIPadress, since no XmlElement attribute renames it.
        /// </summary>
        public string SIPadress
        {
            get
            {
                return this.contactData.SIPadress;
            }

            set { }
        }

        /// <summary>
        /// Not validated or encoded here, so consumers get the raw stored text and must escape it
        /// themselves where it is rendered.
        /// </summary>
        public string WebpageURL
        {
            get
            {
                return this.contactData.WebpageURL;
            }

            set { }
        }

        /// <summary>
        /// The sixteen telephone and fax getters, from Phonebusiness to Facsimilehome, return the
        /// stored text as is. No digits, spaces or prefixes are normalised in this class, so "+1
        /// 555 0100" comes back in exactly that form.
        /// </summary>
        public string Phonebusiness
        {
            get
            {
                return this.contactData.Phonebusiness;
            }

            set { }
        }

        public string Phonebusiness2
        {
            get
            {
                return this.contactData.Phonebusiness2;
            }

            set { }
        }

        public string Companymaintelephone
        {
            get
            {
                return this.contactData.Companymaintelephone;
            }

            set { }
        }

        public string Assistanttelephone
        {
            get
            {
                return this.contactData.Assistanttelephone;
            }

            set { }
        }

        public string Phonehome
        {
            get
            {
                return this.contactData.Phonehome;
            }

            set { }
        }

        public string Phonehome2
        {
            get
            {
                return this.contactData.Phonehome2;
            }

            set { }
        }

        /// <summary>
        /// Not derived from the other phone fields here. If the wrapped object leaves it null, null
        /// is returned even when Phonebusiness holds a value.
        /// </summary>
        public string Primarytelephone
        {
            get
            {
                return this.contactData.Primarytelephone;
            }

            set { }
        }

        /// <summary>
        /// Each phone getter is a separate read of the wrapped object, so listing all sixteen phone
        /// and fax fields makes sixteen calls into it; this class keeps no snapshot.
        /// </summary>
        public string Phonemobile
        {
            get
            {
                return this.contactData.Phonemobile;
            }

            set { }
        }

        public string Cartelephone
        {
            get
            {
                return this.contactData.Cartelephone;
            }

            set { }
        }

        public string Radiotelephone
        {
            get
            {
                return this.contactData.Radiotelephone;
            }

            set { }
        }

        public string Phonepager
        {
            get
            {
                return this.contactData.Phonepager;
            }

            set { }
        }

        public string Callbacktelephone
        {
            get
            {
                return this.contactData.Callbacktelephone;
            }

            set { }
        }

        /// <summary>
        /// The member name is used as the interface spells it. XmlSerializer writes it as the
        /// element ISDNtelephone, and TTYTTDtelephone below keeps its own spelling the same way.
        /// </summary>
        public string ISDNtelephone
        {
            get
            {
                return this.contactData.ISDNtelephone;
            }

            set { }
        }

        public string TTYTTDtelephone
        {
            get
            {
                return this.contactData.TTYTTDtelephone;
            }

            set { }
        }

        public string Facsimilebusiness
        {
            get
            {
                return this.contactData.Facsimilebusiness;
            }

            set { }
        }

        public string Facsimilehome
        {
            get
            {
                return this.contactData.Facsimilehome;
            }

            set { }
        }

        public string CustomerID
        {
            get
            {
                return this.contactData.CustomerID;
            }

            set { }
        }

        public string Directweblink
        {
            get
            {
                return this.contactData.Directweblink;
            }

            set { }
        }

        public string Directopencontact
        {
            get
            {
                return this.contactData.Directopencontact;
            }

            set { }
        }

        /// <summary>
        /// Returned unchanged, including any line breaks. When writing it, XmlSerializer escapes
        /// characters such as &lt; and &amp; in the element text.
        /// </summary>
        public string Comment
        {
            get
            {
                return this.contactData.Comment;
            }

            set { }
        }

        /// <summary>
        /// Custom0 to Custom9 form the first block of twenty free fields; Custom10 to Custom19
        /// follow after SourceModifyTimeStamp. Each is its own getter, so code that needs a field
        /// by a computed name can call GetFieldValueByName instead, provided the wrapped
        /// implementation accepts that name.
        /// </summary>
        public string Custom0
        {
            get
            {
                return this.contactData.Custom0;
            }

            set { }
        }

        public string Custom1
        {
            get
            {
                return this.contactData.Custom1;
            }

            set { }
        }

        public string Custom2
        {
            get
            {
                return this.contactData.Custom2;
            }

            set { }
        }

        public string Custom3
        {
            get
            {
                return this.contactData.Custom3;
            }

            set { }
        }

        public string Custom4
        {
            get
            {
                return this.contactData.Custom4;
            }

            set { }
        }

        public string Custom5
        {
            get
            {
                return this.contactData.Custom5;
            }

            set { }
        }

        public string Custom6
        {
            get
            {
                return this.contactData.Custom6;
            }

            set { }
        }

        public string Custom7
        {
            get
            {
                return this.contactData.Custom7;
            }

            set { }
        }

        public string Custom8
        {
            get
            {
                return this.contactData.Custom8;
            }

            set { }
        }

        public string Custom9
        {
            get
            {
                return this.contactData.Custom9;
            }

            set { }
        }

        /// <summary>
        /// There are three URL and description pairs. Each URL and each description is forwarded on
        /// its own, so a URL can come back without a description, or a description without a URL.
        /// </summary>
        public string ContactURL
        {
            get
            {
                return this.contactData.ContactURL;
            }

            set { }
        }

        public string ContactURLDescription
        {
            get
            {
                return this.contactData.ContactURLDescription;
            }

            set { }
        }

        public string ContactURL2
        {
            get
            {
                return this.contactData.ContactURL2;
            }

            set { }
        }

        public string ContactURLDescription2
        {
            get
            {
                return this.contactData.ContactURLDescription2;
            }

            set { }
        }

        public string ContactURL3
        {
            get
            {
                return this.contactData.ContactURL3;
            }

            set { }
        }

        public string ContactURLDescription3
        {
            get
            {
                return this.contactData.ContactURLDescription3;
            }

            set { }
        }

        public string ContactPictureMeta
        {
            get
            {
                return this.contactData.ContactPictureMeta;
            }

            set { }
        }

        /// <summary>
        /// The picture is exposed only as a path string. No file is opened or checked here, so a
        /// path to a missing file still comes back unchanged.
        /// </summary>
        public string ContactPicturePath
        {
            get
            {
                return this.contactData.ContactPicturePath;
            }

            set { }
        }

        /// <summary>
        /// Typed as string rather than DateTime. The wrapper returns the text exactly as supplied
        /// and parses nothing, so comparing timestamps means parsing them at the call site in the
        /// source's format.
        /// </summary>
        public string SourceModifyTimeStamp
        {
            get
            {
                return this.contactData.SourceModifyTimeStamp;
            }

            set { }
        }

        /// <summary>
        /// Second block of custom fields, with the same pass-through and ignored writes as Custom0
        /// to Custom9.
        /// </summary>
        public string Custom10
        {
            get
            {
                return this.contactData.Custom10;
            }

            set { }
        }

        public string Custom11
        {
            get
            {
                return this.contactData.Custom11;
            }

            set { }
        }

        public string Custom12
        {
            get
            {
                return this.contactData.Custom12;
            }

            set { }
        }

        public string Custom13
        {
            get
            {
                return this.contactData.Custom13;
            }

            set { }
        }

        public string Custom14
        {
            get
            {
                return this.contactData.Custom14;
            }

            set { }
        }

        public string Custom15
        {
            get
            {
                return this.contactData.Custom15;
            }

            set { }
        }

        public string Custom16
        {
            get
            {
                return this.contactData.Custom16;
            }

            set { }
        }

        public string Custom17
        {
            get
            {
                return this.contactData.Custom17;
            }

            set { }
        }

        public string Custom18
        {
            get
            {
                return this.contactData.Custom18;
            }

            set { }
        }

        public string Custom19
        {
            get
            {
                return this.contactData.Custom19;
            }

            set { }
        }

        /// <summary>
        /// From here on, each Label_ property forwards the wrapped object's label for the value
        /// property of the same name, 82 labels for 82 values; for example, Label_Phonemobile pairs
        /// with Phonemobile. Labels are read from the wrapped object on each access, and this class
        /// holds no label table of its own.
        /// </summary>
        public string Label_DatabaseName
        {
            get
            {
                return this.contactData.Label_DatabaseName;
            }

            set { }
        }

        public string Label_DistinguishedName
        {
            get
            {
                return this.contactData.Label_DistinguishedName;
            }

            set { }
        }

        public string Label_DatabaseID
        {
            get
            {
                return this.contactData.Label_DatabaseID;
            }

            set { }
        }

        public string Label_StoreID
        {
            get
            {
                return this.contactData.Label_StoreID;
            }

            set { }
        }

        public string Label_EntryID
        {
            get
            {
                return this.contactData.Label_EntryID;
            }

            set { }
        }

        public string Label_EntryIDMeta
        {
            get
            {
                return this.contactData.Label_EntryIDMeta;
            }

            set { }
        }

        /// <summary>
        /// Label and value are separate reads, so a label can be non-empty while its value is null.
        /// Code that shows them side by side must check the value itself.
        /// </summary>
        public string Label_DisplayName
        {
            get
            {
                return this.contactData.Label_DisplayName;
            }

            set { }
        }

        public string Label_Firstname
        {
            get
            {
                return this.contactData.Label_Firstname;
            }

            set { }
        }

        public string Label_Lastname
        {
            get
            {
                return this.contactData.Label_Lastname;
            }

            set { }
        }

        public string Label_Title
        {
            get
            {
                return this.contactData.Label_Title;
            }

            set { }
        }

        public string Label_Company
        {
            get
            {
                return this.contactData.Label_Company;
            }

            set { }
        }

        public string Label_Department
        {
            get
            {
                return this.contactData.Label_Department;
            }

            set { }
        }

        public string Label_Officeroomnumber
        {
            get
            {
                return this.contactData.Label_Officeroomnumber;
            }

            set { }
        }

        /// <summary>
        /// Like the values, the address labels come one per part. This class offers no single
        /// heading for a whole address block.
        /// </summary>
        public string Label_Businessaddressstreet
        {
            get
            {
                return this.contactData.Label_Businessaddressstreet;
            }

            set { }
        }

        public string Label_Businessaddresspostalcode
        {
            get
            {
                return this.contactData.Label_Businessaddresspostalcode;
            }

            set { }
        }

        public string Label_Businessaddresscity
        {
            get
            {
                return this.contactData.Label_Businessaddresscity;
            }

            set { }
        }

        public string Label_Businessaddressstate
        {
            get
            {
                return this.contactData.Label_Businessaddressstate;
            }

            set { }
        }

        public string Label_Businessaddresscountry
        {
            get
            {
                return this.contactData.Label_Businessaddresscountry;
            }

            set { }
        }

        public string Label_Privateaddressstreet
        {
            get
            {
                return this.contactData.Label_Privateaddressstreet;
            }

            set { }
        }

        public string Label_Privateaddresspostalcode
        {
            get
            {
                return this.contactData.Label_Privateaddresspostalcode;
            }

            set { }
        }

        public string Label_Privateaddresscity
        {
            get
            {
                return this.contactData.Label_Privateaddresscity;
            }

            set { }
        }

        public string Label_Privateaddressstate
        {
            get
            {
                return this.contactData.Label_Privateaddressstate;
            }

            set { }
        }

        public string Label_Privateaddresscountry
        {
            get
            {
                return this.contactData.Label_Privateaddresscountry;
            }

            set { }
        }

        public string Label_Otheraddressstreet
        {
            get
            {
                return this.contactData.Label_Otheraddressstreet;
            }

            set { }
        }

        public string Label_Otheraddresspostalcode
        {
            get
            {
                return this.contactData.Label_Otheraddresspostalcode;
            }

            set { }
        }

        public string Label_Otheraddresscity
        {
            get
            {
                return this.contactData.Label_Otheraddresscity;
            }

            set { }
        }

        public string Label_Otheraddressstate
        {
            get
            {
                return this.contactData.Label_Otheraddressstate;
            }

            set { }
        }

        public string Label_Otheraddresscountry
        {
            get
            {
                return this.contactData.Label_Otheraddresscountry;
            }

            set { }
        }

        public string Label_EMail
        {
            get
            {
                return this.contactData.Label_EMail;
            }

            set { }
        }

        public string Label_EMail2
        {
            get
            {
                return this.contactData.Label_EMail2;
            }

            set { }
        }

        public string Label_EMail3
        {
            get
            {
                return this.contactData.Label_EMail3;
            }

            set { }
        }

        /// <summary>
        /// The spelling matches the value property, so pairing a value with its label by prefixing
        /// Label_ to the name works here too.
        /// </summary>
        public string Label_SIPadress
        {
            get
            {
                return this.contactData.Label_SIPadress;
            }

            set { }
        }

        public string Label_WebpageURL
        {
            get
            {
                return this.contactData.Label_WebpageURL;
            }

            set { }
        }

        /// <summary>
        /// Writes to labels are ignored just like writes to values, so changing a label's text
        /// means changing it on the wrapped object.
        /// </summary>
        public string Label_Phonebusiness
        {
            get
            {
                return this.contactData.Label_Phonebusiness;
            }

            set { }
        }

        public string Label_Phonebusiness2
        {
            get
            {
                return this.contactData.Label_Phonebusiness2;
            }

            set { }
        }

        public string Label_Companymaintelephone
        {
            get
            {
                return this.contactData.Label_Companymaintelephone;
            }

            set { }
        }

        public string Label_Assistanttelephone
        {
            get
            {
                return this.contactData.Label_Assistanttelephone;
            }

            set { }
        }

        public string Label_Phonehome
        {
            get
            {
                return this.contactData.Label_Phonehome;
            }

            set { }
        }

        public string Label_Phonehome2
        {
            get
            {
                return this.contactData.Label_Phonehome2;
            }

            set { }
        }

        public string Label_Primarytelephone
        {
            get
            {
                return this.contactData.Label_Primarytelephone;
            }

            set { }
        }

        public string Label_Phonemobile
        {
            get
            {
                return this.contactData.Label_Phonemobile;
            }

            set { }
        }

        public string Label_Cartelephone
        {
            get
            {
                return this.contactData.Label_Cartelephone;
            }

            set { }
        }

        public string Label_Radiotelephone
        {
            get
            {
                return this.contactData.Label_Radiotelephone;
            }

            set { }
        }

        public string Label_Phonepager
        {
            get
            {
                return this.contactData.Label_Phonepager;
            }

            set { }
        }

        public string Label_Callbacktelephone
        {
            get
            {
                return this.contactData.Label_Callbacktelephone;
            }

            set { }
        }

        public string Label_ISDNtelephone
        {
            get
            {
                return this.contactData.Label_ISDNtelephone;
            }

            set { }
        }

        public string Label_TTYTTDtelephone
        {
            get
            {
                return this.contactData.Label_TTYTTDtelephone;
            }

            set { }
        }

        public string Label_Facsimilebusiness
        {
            get
            {
                return this.contactData.Label_Facsimilebusiness;
            }

            set { }
        }

        public string Label_Facsimilehome
        {
            get
            {
                return this.contactData.Label_Facsimilehome;
            }

            set { }
        }

        public string Label_CustomerID
        {
            get
            {
                return this.contactData.Label_CustomerID;
            }

            set { }
        }

        public string Label_Directweblink
        {
            get
            {
                return this.contactData.Label_Directweblink;
            }

            set { }
        }

        public string Label_Directopencontact
        {
            get
            {
                return this.contactData.Label_Directopencontact;
            }

            set { }
        }

        public string Label_Comment
        {
            get
            {
                return this.contactData.Label_Comment;
            }

            set { }
        }

        /// <summary>
        /// Labels for Custom0 to Custom9. As with the values, a null label is returned as null and
        /// is not replaced by the property name.
        /// </summary>
        public string Label_Custom0
        {
            get
            {
                return this.contactData.Label_Custom0;
            }

            set { }
        }

        public string Label_Custom1
        {
            get
            {
                return this.contactData.Label_Custom1;
            }

            set { }
        }

        public string Label_Custom2
        {
            get
            {
                return this.contactData.Label_Custom2;
            }

            set { }
        }

        public string Label_Custom3
        {
            get
            {
                return this.contactData.Label_Custom3;
            }

            set { }
        }

        public string Label_Custom4
        {
            get
            {
                return this.contactData.Label_Custom4;
            }

            set { }
        }

        public string Label_Custom5
        {
            get
            {
                return this.contactData.Label_Custom5;
            }

            set { }
        }

        public string Label_Custom6
        {
            get
            {
                return this.contactData.Label_Custom6;
            }

            set { }
        }

        public string Label_Custom7
        {
            get
            {
                return this.contactData.Label_Custom7;
            }

            set { }
        }

        public string Label_Custom8
        {
            get
            {
                return this.contactData.Label_Custom8;
            }

            set { }
        }

        public string Label_Custom9
        {
            get
            {
                return this.contactData.Label_Custom9;
            }

            set { }
        }

        /// <summary>
        /// Each URL and each description has its own label, six in all for the three pairs.
        /// </summary>
        public string Label_ContactURL
        {
            get
            {
                return this.contactData.Label_ContactURL;
            }

            set { }
        }

        public string Label_ContactURLDescription
        {
            get
            {
                return this.contactData.Label_ContactURLDescription;
            }

            set { }
        }

        public string Label_ContactURL2
        {
            get
            {
                return this.contactData.Label_ContactURL2;
            }

            set { }
        }

        public string Label_ContactURLDescription2
        {
            get
            {
                return this.contactData.Label_ContactURLDescription2;
            }

            set { }
        }

        public string Label_ContactURL3
        {
            get
            {
                return this.contactData.Label_ContactURL3;
            }

            set { }
        }

        public string Label_ContactURLDescription3
        {
            get
            {
                return this.contactData.Label_ContactURLDescription3;
            }

            set { }
        }

        public string Label_ContactPictureMeta
        {
            get
            {
                return this.contactData.Label_ContactPictureMeta;
            }

            set { }
        }

        public string Label_ContactPicturePath
        {
            get
            {
                return this.contactData.Label_ContactPicturePath;
            }

            set { }
        }

        /// <summary>
        /// Label text only; it says nothing about the format of the timestamp value.
        /// </summary>
        public string Label_SourceModifyTimeStamp
        {
            get
            {
                return this.contactData.Label_SourceModifyTimeStamp;
            }

            set { }
        }

        /// <summary>
        /// Labels for the second custom block, Custom10 to Custom19, forwarded the same way as the
        /// first.
        /// </summary>
        public string Label_Custom10
        {
            get
            {
                return this.contactData.Label_Custom10;
            }

            set { }
        }

        public string Label_Custom11
        {
            get
            {
                return this.contactData.Label_Custom11;
            }

            set { }
        }

        public string Label_Custom12
        {
            get
            {
                return this.contactData.Label_Custom12;
            }

            set { }
        }

        public string Label_Custom13
        {
            get
            {
                return this.contactData.Label_Custom13;
            }

            set { }
        }

        public string Label_Custom14
        {
            get
            {
                return this.contactData.Label_Custom14;
            }

            set { }
        }

        public string Label_Custom15
        {
            get
            {
                return this.contactData.Label_Custom15;
            }

            set { }
        }

        public string Label_Custom16
        {
            get
            {
                return this.contactData.Label_Custom16;
            }

            set { }
        }

        public string Label_Custom17
        {
            get
            {
                return this.contactData.Label_Custom17;
            }

            set { }
        }

        public string Label_Custom18
        {
            get
            {
                return this.contactData.Label_Custom18;
            }

            set { }
        }

        public string Label_Custom19
        {
            get
            {
                return this.contactData.Label_Custom19;
            }

            set { }
        }

        /// <summary>
        /// The lookup is handed over entirely. Which names are accepted, whether case matters, and
        /// what comes back for an unknown or null name are all decided by the wrapped
        /// implementation. Unlike the setters, nothing is suppressed here, so any exception from
        /// the wrapped lookup reaches the caller.
        /// </summary>
        public string GetFieldValueByName(string name)
        {
            return this.contactData.GetFieldValueByName(name);
        }
		
        /// <summary>
        /// Label counterpart of GetFieldValueByName, forwarded the same way with no checks or
        /// defaults of its own. It returns or throws exactly as the wrapped object does.
        /// </summary>
        public string GetFieldLabelValueByFieldName(string fieldName)
        {
            return this.contactData.GetFieldLabelValueByFieldName(fieldName);
        }
    }
}
