using System;
using System.Collections.Generic;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// This helper class can be used to track changes of observed properties and lists (bound to the notifications given by the Transport Interface Library classes) 
    /// </summary>
    class ChangeTracker
    {

        /// <summary>
        /// Both lists hold each name at most once, in the order first seen.
        /// </summary>
        private List<String> ChangedPropertyList = new List<String>();
        private List<String> ModifiedListList = new List<String>();
        private Boolean TrackProperties;

        /// <summary>
        /// invoke this Event-Handler to track changes of POCO properties in general
        /// </summary>
        public System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler;
        /// <summary>
        /// invoke this Event-Handler to track changes in lists of IChangeTrackingLists
        /// </summary>
        public System.ComponentModel.ListChangedEventHandler ListChangedEventHandler;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="TrackProperties"> Indicates if property names should be tracked.</param>
        public ChangeTracker(bool TrackProperties = false){
            PropertyChangedEventHandler = new System.ComponentModel.PropertyChangedEventHandler(this.PropertyChanged);
            ListChangedEventHandler = new System.ComponentModel.ListChangedEventHandler(this.ListChanged);
            this.TrackProperties = TrackProperties;
        }

        /// <summary>
        /// True after any tracked property or list change, or after OnChange; it is never reset, so
        /// use a new tracker for each comparison.
        /// </summary>
        public bool HasBeenChanged
        {
            get { return changed; }
        }

        /// <summary>
        /// could be invoked externally to mark the tracker as dirty
        /// </summary>
        public void OnChange()
        {
            this.changed = true;
        }

        bool changed;

        /// <summary>
        /// Tracks changes in Properties. Invoke PropertyChangedEventHandler.
        /// </summary>
        public void PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName ?? string.Empty;
            // A leading "*" forces the change to count and is stripped from the recorded name;
            // byte array properties are ignored otherwise.
            if (propertyName.StartsWith("*"))
            {
                propertyName = propertyName.Substring(1);
            }
            else
            {
                // A failed reflection lookup, for example from an ambiguous property name, is
                // swallowed and the change is then counted.
                try
                {
                    var p = sender.GetType().GetProperty(e.PropertyName);
                    if (p != null && p.PropertyType == typeof(byte[]))
                    {
                        return;
                    }
                }
                catch { }
            }
            changed = true;

            if (this.TrackProperties == true)
            {
                string vPropName = string.Format("{0}.{1}", sender.GetType().Name, propertyName);
                if (!this.ChangedPropertyList.Contains(vPropName))
                {
                    this.ChangedPropertyList.Add(vPropName);
                }
            }
        }

        /// <summary>
        /// Tracks changes in Lists. Invoke ListChangedEventHandler.
        /// </summary>
        private void ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {

            // Any list change marks the tracker dirty, but only additions are recorded by list
            // type name.
            changed = true;

            if (this.TrackProperties == true && e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)
            {
                string vPropName = string.Format("{0}", sender.GetType().Name);
                if (!this.ModifiedListList.Contains(vPropName))
                {
                    this.ModifiedListList.Add(vPropName);
                }
            }
        }


        /// <summary>
        /// Returns a list of Property Names, that have been tracked by the PropertyChangedEventHandler, e.g. "TUserDynamic.changedProperty"
        /// </summary>
        public List<string> ModifiedProperties
        {
            get { return ChangedPropertyList; }

        }

        /// <summary>
        /// Returns a list of Classes, whose lists have been observed, e.g. "TUserDynamic.changedListOfTUserDynamicAssignedNTAccount" 
        /// </summary>
        public List<string> ModifiedLists
        {
            get { return ModifiedListList; }
        }
    }
}
