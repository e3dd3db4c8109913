namespace SWConfigDataSharedLib
{
    /// <summary>Small general helpers.</summary>
    public static partial class SHelper
    {
        /// <summary>True when both arrays are null, or both hold the same bytes.</summary>
        public static bool CompareByteArrays(byte[] a, byte[] b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null || a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++)
                if (a[i] != b[i]) return false;
            return true;
        }
    }
}
