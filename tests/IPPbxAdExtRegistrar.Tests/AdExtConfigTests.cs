/*
 * Runs the configuration program against a Slapd helper that seeds display-specifier values, runs
 * the program with arguments and an optional answer, and dumps the resulting values. xUnit builds
 * the class once per test, so each test starts from the three seeded values; Dispose stops the
 * server. Own counts the extension's own entries in a dump.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// IpPbxAdExtConfig.exe (IPPbxAdExtConfig) with its registrar (IPPbxAdExtRegistrar), run on a terminal against a private slapd.
public class AdExtConfigTests : IDisposable
{
	/// <summary>
	/// A value that belongs to another extension and must survive both registering and
	/// unregistering.
	/// </summary>
	const string Foreign = "{6dfe6489-a212-11d0-bbe5-00c04fd8d5b6}";
	readonly Slapd ldap = new Slapd(
		"409/user-Display/adminPropertyPages: 1," + Foreign,
		"409/user-Display/adminPropertyPages: 3,{08eb4fa6-6ffd-11d1-b0e0-00c04fd8dca6}",
		"407/domainDNS-Display/adminContextMenu: 2,{F8E555A8-4C00-11D3-80BC-00105A653379}");

	public void Dispose() => ldap.Dispose();

	/// <summary>
	/// Case-insensitive, matching f8e555a5 through f8e555a8 followed by -4c00; the seeded 407 menu
	/// entry counts as one.
	/// </summary>
	int Own(string values) => Regex.Matches(values, "f8e555a[5-8]-4c00", RegexOptions.IgnoreCase).Count;

	[Theory]
	[InlineData("/?")]
	[InlineData("/h")]
	public void Help_PrintsUsage(string arg)
	{
		string output = ldap.Run(arg);
		Assert.Contains("Usage: IpPbxAdExtConfig [/r|/u|/v]", output);
		Assert.DoesNotContain("Wrong argument", output);
		Assert.DoesNotContain("(y/n)", output);
	}

	[Theory]
	[InlineData("")]
	[InlineData("/x")]
	[InlineData("r")]
	public void WrongArgument_PrintsUsage(string arg)
	{
		string output = ldap.Run(arg);
		Assert.Contains("*** Wrong argument. ***", output);
		Assert.Contains("Usage: IpPbxAdExtConfig", output);
	}

	[Fact]
	public void Verify_ReportsNotRegistered_AndWritesNothing()
	{
		string before = ldap.Values();
		string output = ldap.Run("/v");
		Assert.Contains("Show IpPbx display specifiers", output);
		Assert.Contains("IpPbxAdExt display specifiers not registered", output);
		Assert.Equal(before, ldap.Values());
	}

	[Fact]
	public void Register_AddsEachExtensionOnceAfterTheHighestIndex()
	{
		Assert.Contains("IpPbxAdExt display specifiers  registered", ldap.Run("/r"));
		string values = ldap.Values();
		// 12 is 6 entries for each of the two languages, 407 and 409.
		Assert.Equal(12, Own(values));  // 6 per language; 407's upper-case context menu entry is kept, not doubled
		// The seeded highest index for this attribute is 3, so the new entry gets 4.
		Assert.Contains("adminPropertyPages: 4,{f8e555a6-4c00-11d3-80bc-00105a653379}", values);
		Assert.Contains("createWizardExt: 1,{f8e555a5-4c00-11d3-80bc-00105a653379}", values);
		Assert.Contains("IpPbxAdExt display specifiers  registered", ldap.Run("/v"));
		// A second registration must leave the dump unchanged.
		ldap.Run("/r");
		Assert.Equal(values, ldap.Values());
	}

	[Fact]
	public void Register_KeepsMenuEntriesThatNameACommand()
	{
		using (var menus = new Slapd("409/container-Display/adminContextMenu: 1,&Members...,members.exe"))
		{
			Assert.Contains("IpPbxAdExt display specifiers  registered", menus.Run("/r"));
			string values = menus.Values();
			Assert.Contains("adminContextMenu: 1,&Members...,members.exe", values);
			Assert.Contains("adminContextMenu: 2,{f8e555a8-4c00-11d3-80bc-00105a653379}", values);
		}
	}

	[Fact]
	public void Unregister_RemovesOwnValuesOnly()
	{
		ldap.Run("/r");
		string output = ldap.Run("/u");
		Assert.Contains("removed:adminContextMenu= 2,{F8E555A8-4C00-11D3-80BC-00105A653379}", output);
		Assert.Contains("IpPbxAdExt display specifiers removed", output);
		string values = ldap.Values();
		Assert.Equal(0, Own(values));
		Assert.Contains("adminPropertyPages: 1," + Foreign, values);
		Assert.Contains("IpPbxAdExt display specifiers not registered", ldap.Run("/v"));
	}

	[Theory]
	[InlineData("n")]
	[InlineData("Y")]
	public void AnyKeyButLowercaseY_Cancels(string key)
	{
		// The second argument answers the prompt; the seeded entry keeps the count at 1.
		string output = ldap.Run("/r", key);
		Assert.Contains("Do you want to continue (y/n)?", output);
		Assert.DoesNotContain("added", output);
		Assert.Equal(1, Own(ldap.Values()));
	}
}
