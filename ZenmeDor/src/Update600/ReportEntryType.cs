/*
 * Report entry severities as distinct bit values, with All (int.MaxValue) containing each.
 */
using IPPBXServicesCore.IP_PBX_CDS;

namespace ZenmeDor.Update600
{
	public enum ReportEntryType { Info = 1, Warning = 2, Error = 4, All = int.MaxValue };
}
