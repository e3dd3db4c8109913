namespace LanvaNex.Factories
{
    /// <summary>
    /// This Class contains a bool value and an isNull attribute.
    /// </summary>
    public class SBoolean
    {
        /// <summary>
        /// the attribute wich defines the NULL-value of the struct
        /// </summary>
        public bool IsNull;

        /// <summary>
        /// the value
        /// </summary>
        public bool Value;

        //NullBoolean for public use
        private static SBoolean _NullBoolean;

        /// <summary>
        /// One shared instance is created on first access; because its fields are public, a change
        /// made through one caller is seen by every caller.
        /// </summary>
        public static SBoolean NullBoolean
        {
            get
            {
                InitStatics();
                return _NullBoolean;
            }
        }

        //init static members
        private static void InitStatics()
        {
            if (_NullBoolean == null)
            {
                // The parameterless constructor already sets IsNull; setting it again here has no
                // further effect.
                _NullBoolean = new SBoolean();
                _NullBoolean.IsNull = true;
            }
        }

        /// <summary>
        /// Constructor - generates new struct
        /// </summary>
        /// <param name="b"></param>
        public SBoolean(bool b)
        {
            Value = b;
            IsNull = false;
        }

        /// <summary>
        /// Constructor - generates new empty struct
        /// </summary>
        public SBoolean()
        {
            IsNull = true;
        }

        /// <summary>
        /// Equals method compares the structs
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // base.Equals compares references, so only the same non-null instance counts as equal;
            // two SBoolean objects with the same value do not.
            return (base.Equals(obj) && !IsNull);
        }

        /// <summary>
        /// calls base method
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
 	        // Kept consistent with Equals, which compares references.
 	        return base.GetHashCode();
        }
    }
}
